/*
 * Entity Framework 6 context for the notification tables, reached through Npgsql. The static
 * constructor installs an initializer that does nothing, so the schema is changed only by the
 * migrations in the Migrations folder. The default constructor opens the "NotificationEntities"
 * connection, the model is placed under the "dbo" schema, and CreateParameters turns name/value
 * pairs into Npgsql parameters.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Security.Authentication;
using Npgsql;
using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Notification.DAL.Models;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers
{
    public interface INpgsqlEFContext : IEFDbContext
    {
        DbSet<NotificationSetting> NotificationSettings { get; set; }
        DbSet<NotificationTaskData> NotificationTaskDatas { get; set; }
        DbSet<NotificationTask> NotificationTasks { get; set; }
        DbSet<NotificationTaskUser> NotificationTaskUsers { get; set; }
    }

    public class NpgsqlEFContext : BaseEntityContext, INpgsqlEFContext
    {
        /// <summary>
        /// Opening a context with this initializer never creates, drops or checks the database.
        /// </summary>
        public class Initializer : IDatabaseInitializer<NpgsqlEFContext>
        {
            public void InitializeDatabase(NpgsqlEFContext context)
            {
                // Empty
            }
        }

        /// <summary>
        /// A static constructor runs once, before the first instance is built, so the no-op
        /// initializer is already registered when any context touches the database.
        /// </summary>
        static NpgsqlEFContext()
        {
            Database.SetInitializer(new Initializer());
        }

        public NpgsqlEFContext() : this("NotificationEntities") { }
        public NpgsqlEFContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            // With lazy loading on, a related entity is queried from the database when its
            // navigation property is first read.
            Configuration.LazyLoadingEnabled = true;
        }


        public DbSet<NotificationSetting> NotificationSettings { get; set; }
        public DbSet<NotificationTaskData> NotificationTaskDatas { get; set; }
        public DbSet<NotificationTask> NotificationTasks { get; set; }
        public DbSet<NotificationTaskUser> NotificationTaskUsers { get; set; }

        /// <summary>
        /// Fill OnModelCreating method
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            // All mapped tables go under "dbo", which matches the "dbo." table names used in the
            // migration classes.
            modelBuilder.HasDefaultSchema("dbo");
        }

        protected override object[] CreateParameters(Dictionary<string, object> dictionary)
        {
            // Each key becomes a parameter name and its value the parameter value. An empty
            // dictionary gives an empty array, and keys are unique because they come from a
            // Dictionary.
            return dictionary.Select(x => new NpgsqlParameter(x.Key, x.Value)).ToArray();
        }

        public static NpgsqlEFContext Create()
        {
            return new NpgsqlEFContext();
        }
    }
}
