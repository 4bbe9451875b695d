using System.Data.Entity.Migrations;
using System.Linq;

namespace Sellerix.DAL.Repositories.Helpers
{
    public static class MigrationHelper
    {
        /// <summary>
        /// Applies the pending migrations of configuration T; with none pending, nothing runs.
        /// </summary>
        public static void RunMigrations<T>() where T : DbMigrationsConfiguration, new()
        {
            var migrator = new DbMigrator(new T());

            if (migrator.GetPendingMigrations().Any())
                migrator.Update();
        }
    }
}
