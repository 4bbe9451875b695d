/*
 * Drives the notification repositories through NotificationRepositoryLibrary against the migrated
 * database and checks what each create, update, query and list method is expected to return. Rows
 * are saved before the queries that must find them. Fixed keys and ids (settings 31, 32 and 41,
 * sender 4711) mark each test's rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellerix.Common;
using Sellerix.Notification.Common.Types;
using Sellerix.Notification.DAL.Models;
using Sellerix.Notification.DAL.Repository.Base;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories;
using Xunit;

namespace Sellerix.Tests
{
    [Collection("Database")]
    public class NotificationTests
    {
        /// <summary>
        /// Saves at once so the task has its store-assigned Id before it is returned; the fixed
        /// values (filter bytes 1 and 2, type 3, 10 and 11) are those the field queries in
        /// TasksAreCreatedUpdatedAndQueriedByEachField look for.
        /// </summary>
        private static NotificationTask CreateTask(NotificationRepositoryLibrary library, TaskStatusType status, int? expireAt, int senderId = 1)
        {
            var task = library.GetRepository<INotificationTaskRepository>().Create(status, new byte[] { 1, 2 }, (NotificationType)3, senderId, "task", null, 10, null, expireAt, 11);
            library.SaveChanges();
            return task;
        }

        [Fact]
        public async Task SettingsAreStoredUnderTheirKeyAndANullValueLeavesTheStoredOne()
        {
            // The first library writes both settings and is disposed, so the second one starts
            // with nothing tracked.
            using (var library = new NotificationRepositoryLibrary())
            {
                var settings = library.GetRepository<INotificationSettingRepository>();
                settings.CreateOrUpdate(31, "first");
                await settings.CreateOrUpdateAsync(32, "second");
                library.SaveChanges();
            }

            using (var library = new NotificationRepositoryLibrary())
            {
                var settings = library.GetRepository<INotificationSettingRepository>();
                // A null value is expected to leave "first" under key 31, while key 32 takes its
                // new value.
                settings.CreateOrUpdate(31, null);
                await settings.CreateOrUpdateAsync(32, "changed");
                library.SaveChanges();
                Assert.Equal(new[] { "first", "changed" }, settings.Query().Where(x => x.Key == 31 || x.Key == 32).OrderBy(x => x.Key).Select(x => x.Value));
                Assert.Equal("changed", settings.Query(value: "changed").Single().Value);
            }
        }

        [Fact]
        public async Task TasksAreCreatedUpdatedAndQueriedByEachField()
        {
            using var library = new NotificationRepositoryLibrary();
            var tasks = library.GetRepository<INotificationTaskRepository>();
            var task = CreateTask(library, TaskStatusType.active, 500, senderId: 4711);

            // Named arguments change only those fields; the rest of the task, such as CreateAt 10,
            // is expected to stay as CreateTask set it.
            tasks.CreateOrUpdate(task.Id, description: "updated", reward: new byte[] { 9 });
            await tasks.CreateOrUpdateAsync(task.Id, startAt: 12);
            library.SaveChanges();

            var queries = new[]
            {
                tasks.Query(id: task.Id), tasks.Query(senderId: 4711, statusType: TaskStatusType.active), tasks.Query(senderId: 4711, filter: new byte[] { 1, 2 }),
                tasks.Query(senderId: 4711, type: (NotificationType)3), tasks.Query(description: "updated", senderId: 4711), tasks.Query(senderId: 4711, reward: new byte[] { 9 }),
                tasks.Query(senderId: 4711, createAt: 10), tasks.Query(senderId: 4711, startAt: 12), tasks.Query(senderId: 4711, expireAt: 500), tasks.Query(senderId: 4711, updateAt: 11),
            };
            // Each query narrows by one field, mostly together with sender 4711, and must find
            // this task and no other.
            Assert.All(queries, query => Assert.Equal(task.Id, query.Single().Id));
            Assert.Empty(tasks.Query(senderId: 4711, startAt: 13));
            Assert.Equal(("updated", 10), (task.Description, task.CreateAt));
            // Id 0 names no task, so a new one is created; its Id is only assigned when
            // SaveChanges writes it.
            var created = await tasks.CreateOrUpdateAsync(0, senderId: 4712, description: "new");
            library.SaveChanges();
            Assert.NotEqual(0, created.Id);
        }

        [Fact]
        public void TaskListsSelectByIdsStatusAndAnExclusiveExpiry()
        {
            using var library = new NotificationRepositoryLibrary();
            var tasks = library.GetRepository<INotificationTaskRepository>();
            // expireAt is CustomDate.Now minus 60, so this task has expired; the next one expires
            // at CustomDate.Now plus 3600.
            var expired = CreateTask(library, TaskStatusType.active, CustomDate.Now - 60);
            var running = CreateTask(library, TaskStatusType.active, CustomDate.Now + 3600);
            // The two closed tasks lie on either side of the bound 1000 passed to GetExpiredList
            // below.
            var closedBefore = CreateTask(library, TaskStatusType.close, 999);
            var closedAtBound = CreateTask(library, TaskStatusType.close, 1000);

            // The id -1 matches no task and adds nothing; the ids are sorted so the comparison
            // does not depend on the order GetList returns.
            Assert.Equal(new[] { expired.Id, running.Id }, tasks.GetList(new List<long> { expired.Id, running.Id, -1 }).Select(x => x.Id).OrderBy(x => x));
            // GetActiveList is expected to hold active tasks whose expiry has passed and to leave
            // out both a still-running task and closed ones.
            var active = tasks.GetActiveList().Select(x => x.Id).ToList();
            Assert.Contains(expired.Id, active);
            Assert.DoesNotContain(running.Id, active);
            Assert.DoesNotContain(closedBefore.Id, active);
            // GetExpiredList(1000) is expected to take closed tasks with expireAt below 1000 only:
            // 999 is in, 1000 is out, and an active task is out whatever its expiry.
            var closed = tasks.GetExpiredList(1000).Select(x => x.Id).ToList();
            Assert.Contains(closedBefore.Id, closed);
            Assert.DoesNotContain(closedAtBound.Id, closed);
            Assert.DoesNotContain(expired.Id, closed);
        }

        [Fact]
        public async Task TaskDataIsGroupedByTaskAndGoesWithItsTask()
        {
            using var library = new NotificationRepositoryLibrary();
            var data = library.GetRepository<INotificationTaskDataRepository>();
            var users = library.GetRepository<INotificationTaskUserRepository>();
            var task = CreateTask(library, TaskStatusType.active, null);
            var other = CreateTask(library, TaskStatusType.active, null);
            var first = data.Create(task.Id, "title", 1, "first");
            data.Create(task.Id, "title", 2, "second");
            data.Create(other.Id, "other", 1, "third");
            users.Create(task.Id, 77, 1);
            library.SaveChanges();
            data.CreateOrUpdate(first.Id, title: "changed");
            await data.CreateOrUpdateAsync(first.Id, language: 5);
            library.SaveChanges();

            var grouped = data.GetByNotificationTaskIdDictionary(new List<long> { task.Id, other.Id, -1 });
            Assert.Equal(new[] { task.Id, other.Id }, grouped.Keys.OrderBy(x => x));
            Assert.Equal(new[] { "first", "second" }, grouped[task.Id].Select(x => x.Message).OrderBy(x => x));
            // All four fields must match after the two updates: the title set by CreateOrUpdate
            // and the language set by CreateOrUpdateAsync.
            Assert.Equal(first.Id, data.Query(title: "changed", language: 5, message: "first", notificationTaskId: task.Id).Single().Id);

            // A separate context removes only the task row; the empty queries that follow expect
            // its data and user rows to be gone with it.
            using (var context = new NpgsqlEFContext())
            {
                context.NotificationTasks.Remove(context.NotificationTasks.Single(x => x.Id == task.Id));
                context.SaveChanges();
            }
            Assert.Empty(data.Query(notificationTaskId: task.Id));
            Assert.Empty(users.Query(notificationTaskId: task.Id));
        }

        [Fact]
        public async Task TaskUsersAreCreatedUpdatedAndQueried()
        {
            using var library = new NotificationRepositoryLibrary();
            var users = library.GetRepository<INotificationTaskUserRepository>();
            var task = CreateTask(library, TaskStatusType.active, null);
            var user = users.Create(task.Id, 88, 1);
            library.SaveChanges();

            users.CreateOrUpdate(user.Id, type: 3);
            await users.CreateOrUpdateAsync(user.Id, userId: 89);
            await library.SaveChangesAsync();

            Assert.Equal(user.Id, users.Query(notificationTaskId: task.Id, userId: 89, type: 3).Single().Id);
            // The old user id 88 must no longer match once it has become 89.
            Assert.Empty(users.Query(id: user.Id, userId: 88));
        }

        [Fact]
        public void SqlWithNamedValuesRunsThroughTheContext()
        {
            using var context = new NpgsqlEFContext();
            // The dictionary keys name the @ placeholders without the @, and the call returns the
            // number of rows affected.
            var changed = context.ExecuteSqlCommand("INSERT INTO dbo.\"NotificationSettings\" (\"Key\", \"Value\") VALUES (@key, @value)",
                new Dictionary<string, object> { ["key"] = (short)41, ["value"] = "named" });

            Assert.Equal(1, changed);
            Assert.Equal("named", context.NotificationSettings.Single(x => x.Key == 41).Value);
        }
    }
}
