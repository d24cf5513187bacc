/*
 * Entity Framework context for the bunker database, which passes "bunkerBD" to DbContext as its
 * connection name and sets table names and composite keys for users, certificates, parameters and
 * audit logs.
 */
using System.Data.Entity;
using System.Data.SqlClient;
using Entities.Models;
using System.Data.Entity.SqlServer;

namespace MellaVia.Data
{
    public class DbBunkerContext : DbContext
    {
        public DbBunkerContext()
            : base("bunkerBD")
        {
            // Referencing SqlProviderServices makes the EntityFramework.SqlServer assembly a
            // compile-time dependency, so the build copies it next to the application.
            var ensureDllIsCopied = SqlProviderServices.Instance;
        }

        public DbSet<User> User { get; set; }
        public DbSet<Certificate> Certificate { get; set; }
        public DbSet<Parameter> Parameter { get; set; }
        public DbSet<AuditLog> AuditLog { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without pluralizing, each table takes its class name, such as Certificate rather
            // than Certificates.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            modelBuilder.Entity<User>().HasKey(c => new { c.Login });

            // The key uses PortUNCode and VendorRefNo, the fields that lookups and AuditLog match on.
            modelBuilder.Entity<Certificate>().HasKey(c => new { c.VesselCode , c.VoyageNo, c.Seq, c.PortUNCode, c.VendorRefNo, c.IdVersion});
            // Precision 16 and scale 3 allow 13 digits before the decimal point and 3 after.
            modelBuilder.Entity<Certificate>().Property(x => x.AMOUNTMDO).HasPrecision(16, 3);
            modelBuilder.Entity<Certificate>().Property(x => x.AMOUNT).HasPrecision(16, 3);

            modelBuilder.Entity<Parameter>().HasKey(c => new { c.Tipo, c.Codigo });                        

            // Holds the same certificate fields as the Certificate key, plus SeqLog.
            modelBuilder.Entity<AuditLog>().HasKey(c => new { c.VesselCode, c.VoyageNo, c.PortUNCode, c.IdVersion, c.Seq , c.SeqLog, c.VendorRefNo });

        }       

    }
}
