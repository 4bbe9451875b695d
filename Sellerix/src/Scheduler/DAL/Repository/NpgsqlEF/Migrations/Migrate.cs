/*
 * Runs the scheduler's database migrations through the shared MigrationHelper, using this
 * namespace's Configuration.
 */
using Sellerix.DAL.Repositories.Helpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations
{
    public static class Migrate
    {
        public static void RunMigrations()
        {
            MigrationHelper.RunMigrations<Configuration>();
        }
    }
}
