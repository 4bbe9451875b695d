/*
 * Migration settings for the notification context; Migrate passes them to a DbMigrator to find and
 * apply the migrations.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers;

    internal sealed class Configuration : DbMigrationsConfiguration<NpgsqlEFContext>
    {
        public Configuration()
        {
            // Model changes reach the database only through explicit migration classes such as
            // UpdateData and changeRanges.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(NpgsqlEFContext context)
        {
        }
    }
}
