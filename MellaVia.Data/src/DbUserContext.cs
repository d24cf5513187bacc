/*
 * Entity Framework context for the user database, which passes "userBD" to DbContext and maps
 * users, options, user options and parameters to singular table names with composite keys.
 */
using System.Data.Entity;
using System.Data.SqlClient;
using Entities.Models;
using System.Data.Entity.SqlServer;

namespace MellaVia.Data
{
    public class DbUserContext : DbContext
    {
        public DbUserContext()
            : base("userBD")
        {
            // As in DbBunkerContext, this reference keeps the SQL Server provider assembly copied
            // to the output.
            var ensureDllIsCopied = SqlProviderServices.Instance;
        }

        public DbSet<User> User { get; set; }
        public DbSet<Option> Option { get; set; }
        public DbSet<UserOption> UserOption { get; set; }
        public DbSet<Parameter> Parameter { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();

            modelBuilder.Entity<User>().HasKey(c => new { c.Login });

            // An option code is unique only within its Sistema, so the same Opcion can exist in
            // several systems.
            modelBuilder.Entity<Option>().HasKey(c => new { c.Opcion, c.Sistema });

            // One row per login, option and system, as options are keyed by Opcion and Sistema.
            modelBuilder.Entity<UserOption>().HasKey(c => new { c.Login, c.Opcion, c.Sistema });

            modelBuilder.Entity<Parameter>().HasKey(c => new { c.Tipo, c.Codigo });                       

        }

    }
}
