/*
 * Round-trips one generated row through every DbSet of DbEntities inside a TestDatabase.
 * Reflection finds the entity types, Fill gives each non-key property a distinct value, one
 * context saves all the rows, and a fresh context finds each by the key the store assigned and
 * compares every property.
 */
using System;
using System.Data.Entity;
using System.Linq;
using TapasApp.DAL;
using Xunit;

namespace TapasApp.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void EverySetOfDbEntitiesWritesAndReadsBack()
        {
            var types = typeof(DbEntities).GetProperties()
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                .Select(p => p.PropertyType.GetGenericArguments()[0]).ToList();
            // Fixes the number of sets, so adding or removing a table must update this test.
            Assert.Equal(11, types.Count);

            using (new TestDatabase())
            {
                var rows = types.Select(Fill).ToList();
                using (var ctx = new DbEntities())
                {
                    foreach (var row in rows)
                        ctx.Set(row.GetType()).Add(row);
                    ctx.SaveChanges();
                }

                using (var ctx = new DbEntities())
                    foreach (var row in rows)
                    {
                        var props = row.GetType().GetProperties();
                        // Takes the first property as the long key that SaveChanges filled in.
                        var id = (long)props[0].GetValue(row);
                        Assert.True(id > 0, row.GetType().Name + ": no key from the store");
                        var read = ctx.Set(row.GetType()).Find(id);
                        foreach (var p in props)
                            Assert.Equal(p.GetValue(row), p.GetValue(read));
                    }
            }
        }

        // Every property but the key (the first one) gets a value of its own.
        private static object Fill(Type type)
        {
            // Strings get "Type.Property". Long? values exceed the int range, so a column that
            // keeps only 32 bits fails. Any other property gets a decimal with 0.125 added, which
            // shows a lost fraction; it must accept a decimal.
            var row = Activator.CreateInstance(type);
            foreach (var p in type.GetProperties().Skip(1))
            {
                if (p.PropertyType == typeof(string))
                    p.SetValue(row, type.Name + "." + p.Name);
                else if (p.PropertyType == typeof(long?))
                    p.SetValue(row, 5000000000L + p.Name.Length);
                else
                    p.SetValue(row, p.Name.Length + 0.125m);
            }
            return row;
        }
    }
}
