/*
 * Runs each schema's migrations a second time and expects the number of rows in
 * dbo."__MigrationHistory" to stay the same. It then inserts rows into the migrated tables and
 * reads them back through a second context. As a member of the "Database" collection, the class
 * starts only after DatabaseFixture has run both migrations once, and its two tests do not run at
 * the same time.
 */
using System;
using System.Linq;
using Sellerix.Notification.DAL.Models;
using Sellerix.Scheduler.DAL.Models;
using Xunit;
using NotificationContext = Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers.NpgsqlEFContext;
using SchedulerContext = Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers.NpgsqlEFContext;

namespace Sellerix.Tests
{
    [Collection("Database")]
    public class MigrationTests
    {
        /// <summary>
        /// COUNT(*) yields bigint in PostgreSQL, so the cast lets SqlQuery&lt;int&gt; read it; the
        /// count takes in every row of the table, so any migration a second run applied would raise
        /// it.
        /// </summary>
        private static int HistoryCount(System.Data.Entity.DbContext context)
            => context.Database.SqlQuery<int>("SELECT CAST(COUNT(*) AS integer) FROM dbo.\"__MigrationHistory\"").Single();

        [Fact]
        public void NotificationMigrationsMapTheModelAndASecondRunChangesNothing()
        {
            using var context = new NotificationContext();
            var applied = HistoryCount(context);

            Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();

            Assert.Equal(applied, HistoryCount(context));
            var task = context.NotificationTasks.Add(new NotificationTask(0, new byte[] { 1 }, 0, 1, new string('d', 2048), null, 1, null, 2, 3));
            context.NotificationTaskDatas.Add(new NotificationTaskData(0, "title", 7, new string('m', 4096), task));
            context.NotificationTaskUsers.Add(new NotificationTaskUser(0, 9, 2, task));
            context.NotificationSettings.Add(new NotificationSetting("value") { Key = 200 });
            context.SaveChanges();

            // A fresh context has nothing tracked, so the values checked below come from the
            // database rather than from the entities added above.
            using var reader = new NotificationContext();
            var data = reader.NotificationTaskDatas.Single(x => x.NotificationTaskId == task.Id);
            Assert.Equal((7, 4096), (data.Language, data.Message.Length));
            Assert.Equal(2, reader.NotificationTaskUsers.Single(x => x.NotificationTaskId == task.Id).Type);
            Assert.Equal("value", reader.NotificationSettings.Single(x => x.Key == 200).Value);
        }

        [Fact]
        public void SchedulerMigrationsCreateJobsAndASecondRunChangesNothing()
        {
            using var context = new SchedulerContext();
            var applied = HistoryCount(context);

            Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();

            Assert.Equal(applied, HistoryCount(context));
            var enqueued = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var job = context.Jobs.Add(new Job(1, 2, 0, "job", 0, enqueued, null, enqueued));
            context.SaveChanges();

            using var reader = new SchedulerContext();
            var stored = reader.Jobs.Single(x => x.Id == job.Id);
            // Comparing Ticks ignores the Kind of the value read back; enqueued has whole seconds,
            // well within the microsecond precision of a timestamp column.
            Assert.Equal(("job", enqueued.Ticks, (DateTime?)null), (stored.Description, stored.FinishedTime.Value.Ticks, stored.StartedTime));
        }
    }
}
