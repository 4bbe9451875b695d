/*
 * Brings the notification database up to its latest migration. RunMigrations builds a migrator
 * from Configuration, lists the pending migrations and applies them in one Update call.
 */
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    public class Migrate
    {
        public static void RunMigrations()
        {
            RunMigrations<Configuration>();
        }

        protected static void RunMigrations<T>() where T : DbMigrationsConfiguration, new()
        {
            var migrator = new DbMigrator(new T());
            var pendingMigrations = migrator.GetPendingMigrations();

            // Update runs only when a migration is pending, so an up-to-date database is left
            // untouched.
            if (pendingMigrations.Any())
            {
                migrator.Update();
            }
        }
    }
}
