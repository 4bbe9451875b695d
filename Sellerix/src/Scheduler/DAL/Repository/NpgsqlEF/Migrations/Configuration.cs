/*
 * Sets up Entity Framework code-first migrations for the scheduler context, with automatic
 * migrations off and no seed data.
 */
using System.Data.Entity.Migrations;

using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<NpgsqlEFContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // Identifies this configuration's entries in the migration history table.
            ContextKey = "Sellerix.Scheduler.DAL.Migrations.Configuration";
        }

        protected override void Seed(NpgsqlEFContext context)
        {
        }
    }
}
