/*
 * Entity Framework context opened with the connection string named DbEntities, with one DbSet per
 * table, including the *_svcu tables that ExcelHelper imports and exports. OnModelCreating throws
 * UnintentionalCodeFirstException, so the model must come from the mapping metadata referenced by
 * that connection string rather than being built from these classes by convention.
 */
namespace TapasApp.DAL
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class DbEntities : DbContext
    {
        public DbEntities()
            : base("name=DbEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Ain_svcu> Ain_svcu { get; set; }
        public virtual DbSet<Can_svcu> Can_svcu { get; set; }
        public virtual DbSet<Din_svcu> Din_svcu { get; set; }
        public virtual DbSet<Dout_svcu> Dout_svcu { get; set; }
        public virtual DbSet<Dtc> Dtc { get; set; }
        public virtual DbSet<Dtc_svcu> Dtc_svcu { get; set; }
        public virtual DbSet<Parameter> Parameter { get; set; }
        public virtual DbSet<Parameters_svcu> Parameters_svcu { get; set; }
        public virtual DbSet<Pin> Pin { get; set; }
        public virtual DbSet<Pin_svcu> Pin_svcu { get; set; }
        public virtual DbSet<Pout_svcu> Pout_svcu { get; set; }
    }
}
