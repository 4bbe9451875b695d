using Xunit;

namespace Sellerix.Tests
{
    /// <summary>
    /// Brings the test database to both schemas once, as a host does before it uses the libraries.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();
            Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
