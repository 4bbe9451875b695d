/*
 * Entity Framework context for the scheduler's PostgreSQL store: exposes Jobs, maps tables to the
 * dbo schema and turns named values into Npgsql parameters.
 */
using System.Data.Entity;
using System.Linq;

using Npgsql;

using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Scheduler.DAL.Models;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers
{
    public class NpgsqlEFContext : BaseEntityContext, INpgsqlEFContext
    {
        static NpgsqlEFContext()
        {
            // Passing null turns off EF's database initializer, so this context never creates or
            // checks the schema on its own.
            Database.SetInitializer<NpgsqlEFContext>(null);
        }

        public NpgsqlEFContext() : this("SchedulerEntities")
        {
        }

        public NpgsqlEFContext(string nameOrConnectionString) : base(nameOrConnectionString)
        {
            // Navigation properties load on first access, so the context must still be alive at
            // that point.
            Configuration.LazyLoadingEnabled = true;
        }

        public DbSet<Job> Jobs { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.HasDefaultSchema("dbo");
        }

        protected override object[] CreateParameters(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            // Each dictionary key becomes a parameter name and its value the parameter value; an
            // empty dictionary gives an empty array.
            return dictionary.Select(x => new NpgsqlParameter(x.Key, x.Value)).ToArray();
        }

        public static NpgsqlEFContext Create()
        {
            return new NpgsqlEFContext();
        }

        public class Initializer : IDatabaseInitializer<NpgsqlEFContext>
        {
            public void InitializeDatabase(NpgsqlEFContext context)
            {
            }
        }
    }
}
