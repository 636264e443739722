/*
 * Stand-in for SQLite.Interop, the native library that System.Data.SQLite 1.0.111 loads
 * ("SQLite.Interop.dll"). No package ships it for Arm, so this file builds it over the system's
 * libsqlite3 as libSQLite.Interop.so (System.Data.SQLite.dll.config maps the name).
 * It exports the *_interop functions of that library; each wraps the plain sqlite3 call and
 * returns string lengths in bytes. The plain sqlite3_* functions resolve through this library's
 * dependency on libsqlite3.so.0. Calls that need SQLite's internal structures report failure.
 */
#include <string.h>
#include <sqlite3.h>

/* Length in characters of a NUL-terminated UTF-16 string. */
static int wcslen16(const void *p)
{
  const unsigned short *s = p;
  int n = 0;
  while (s[n])
    n++;
  return n;
}

/* Returns the text pointer and puts its length in bytes into *len. */
#define TEXT_OUT(expr, bytes) \
  const void *p = (expr); \
  *len = p ? (bytes) : 0; \
  return p

/* last_rows_affected(): the connection's change count; the EF6 provider's INSERT/UPDATE SQL calls it. */
static void last_rows_affected(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
  (void)argc; (void)argv;
  sqlite3_result_int(ctx, sqlite3_changes(sqlite3_context_db_handle(ctx)));
}

int sqlite3_open_interop(const char *filename, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
  (void)extFuncs;
  int rc = sqlite3_open_v2(filename, db, flags, vfs);
  if (rc == SQLITE_OK)
    rc = sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
  if (rc != SQLITE_OK && *db) {
    sqlite3_close_v2(*db);
    *db = 0;
  }
  return rc;
}

int sqlite3_open16_interop(const char *filename, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
  int rc = sqlite3_open_interop(filename, vfs, flags, extFuncs, db);
  if (rc == SQLITE_OK)
    rc = sqlite3_exec(*db, "PRAGMA encoding = 'UTF-16'", 0, 0, 0);
  return rc;
}

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
int sqlite3_reset_interop(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }
int sqlite3_backup_finish_interop(sqlite3_backup *b) { return sqlite3_backup_finish(b); }
int sqlite3_blob_close_interop(sqlite3_blob *b) { return sqlite3_blob_close(b); }
int sqlite3_malloc_size_interop(void *p) { return (int)sqlite3_msize(p); }

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int nBytes, sqlite3_stmt **stmt,
                            const char **remain, int *nRemain)
{
  const char *tail = 0;
  int rc = sqlite3_prepare_v2(db, sql, nBytes, stmt, &tail);
  *remain = tail;
  *nRemain = tail ? nBytes - (int)(tail - sql) : 0;
  return rc;
}

int sqlite3_create_function_interop(sqlite3 *db, const char *name, int nArgs, int nType, void *user,
                                    void (*func)(sqlite3_context *, int, sqlite3_value **),
                                    void (*step)(sqlite3_context *, int, sqlite3_value **),
                                    void (*final)(sqlite3_context *), int needCollSeq)
{
  (void)needCollSeq;
  return sqlite3_create_function(db, name, nArgs, nType, user, func, step, final);
}

const void *sqlite3_errmsg_interop(sqlite3 *db, int *len) { TEXT_OUT(sqlite3_errmsg(db), strlen(p)); }

#define COLUMN_TEXT(name, call, bytes) \
  const void *name(sqlite3_stmt *s, int i, int *len) { TEXT_OUT(call(s, i), bytes); }
COLUMN_TEXT(sqlite3_bind_parameter_name_interop, sqlite3_bind_parameter_name, strlen(p))
COLUMN_TEXT(sqlite3_column_name_interop, sqlite3_column_name, strlen(p))
COLUMN_TEXT(sqlite3_column_name16_interop, sqlite3_column_name16, 2 * wcslen16(p))
COLUMN_TEXT(sqlite3_column_decltype_interop, sqlite3_column_decltype, strlen(p))
COLUMN_TEXT(sqlite3_column_decltype16_interop, sqlite3_column_decltype16, 2 * wcslen16(p))
COLUMN_TEXT(sqlite3_column_database_name_interop, sqlite3_column_database_name, strlen(p))
COLUMN_TEXT(sqlite3_column_database_name16_interop, sqlite3_column_database_name16, 2 * wcslen16(p))
COLUMN_TEXT(sqlite3_column_table_name_interop, sqlite3_column_table_name, strlen(p))
COLUMN_TEXT(sqlite3_column_table_name16_interop, sqlite3_column_table_name16, 2 * wcslen16(p))
COLUMN_TEXT(sqlite3_column_origin_name_interop, sqlite3_column_origin_name, strlen(p))
COLUMN_TEXT(sqlite3_column_origin_name16_interop, sqlite3_column_origin_name16, 2 * wcslen16(p))
COLUMN_TEXT(sqlite3_column_text_interop, sqlite3_column_text, sqlite3_column_bytes(s, i))
COLUMN_TEXT(sqlite3_column_text16_interop, sqlite3_column_text16, sqlite3_column_bytes16(s, i))

const void *sqlite3_value_text_interop(sqlite3_value *v, int *len) { TEXT_OUT(sqlite3_value_text(v), sqlite3_value_bytes(v)); }
const void *sqlite3_value_text16_interop(sqlite3_value *v, int *len) { TEXT_OUT(sqlite3_value_text16(v), sqlite3_value_bytes16(v)); }

int sqlite3_table_column_metadata_interop(sqlite3 *db, const char *dbName, const char *table, const char *column,
                                          const char **dataType, const char **collSeq, int *notNull,
                                          int *primaryKey, int *autoInc, int *dtLen, int *csLen)
{
  int rc = sqlite3_table_column_metadata(db, dbName, table, column, dataType, collSeq, notNull, primaryKey, autoInc);
  *dtLen = (rc == SQLITE_OK && *dataType) ? (int)strlen(*dataType) : 0;
  *csLen = (rc == SQLITE_OK && *collSeq) ? (int)strlen(*collSeq) : 0;
  return rc;
}

const char *interop_libversion(void) { return "1.0.111.0"; }
const char *interop_sourceid(void) { return sqlite3_sourceid(); }
int interop_compileoption_used(const char *name) { (void)name; return 0; }
const char *interop_compileoption_get(int n) { (void)n; return 0; }

/* These need SQLite's internal structures, which the system library does not expose. */
const void *sqlite3_context_collseq_interop(sqlite3_context *c, int *type, int *enc, int *len)
{
  (void)c;
  *type = *enc = *len = 0;
  return 0;
}
int sqlite3_context_collcompare_interop(sqlite3_context *c, const void *p1, int l1, const void *p2, int l2)
{
  (void)c; (void)p1; (void)l1; (void)p2; (void)l2;
  return 0;
}
int sqlite3_cursor_rowid_interop(sqlite3_stmt *s, int cursor, sqlite3_int64 *rowid)
{
  (void)s; (void)cursor; (void)rowid;
  return SQLITE_ERROR;
}
int sqlite3_index_column_info_interop(sqlite3 *db, const char *catalog, const char *index, const char *column,
                                      int *sortOrder, int *onError, const char **collation, int *len)
{
  (void)db; (void)catalog; (void)index; (void)column;
  *sortOrder = *onError = *len = 0;
  *collation = 0;
  return SQLITE_ERROR;
}
int sqlite3_table_cursor_interop(sqlite3_stmt *s, int db, int rootPage)
{
  (void)s; (void)db; (void)rootPage;
  return -1;
}
