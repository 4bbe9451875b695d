// The library's start: brings a database to both schemas, then stores a notification task with its
// data and user, a setting and a job through the repository libraries, and reads them back.
using System;
using System.Collections.Generic;
using System.Linq;
using Sellerix.Common;
using Sellerix.Notification.Common.Types;
using Sellerix.Notification.DAL.Repository.Base;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories;
using Sellerix.Scheduler.DAL.Repository;
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories;

// These run before any repository library opens, so the tables the libraries use exist first.
Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();
Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations.Migrate.RunMigrations();

using (var notifications = new NotificationRepositoryLibrary())
{
    var tasks = notifications.GetRepository<INotificationTaskRepository>();
    // The literal 0 converts to NotificationType. ExpireAt is CustomDate.Now + 3600, one hour
    // after creation.
    var task = tasks.Create(TaskStatusType.active, null, 0, 1, "Welcome", null, CustomDate.Now, null, CustomDate.Now + 3600, CustomDate.Now);
    // Saving here gives task.Id its stored value, which the data and user rows below take as their
    // task id.
    notifications.SaveChanges();
    notifications.GetRepository<INotificationTaskDataRepository>().Create(task.Id, "Hello", 0, "Welcome aboard");
    notifications.GetRepository<INotificationTaskUserRepository>().Create(task.Id, 42, 0);
    // The setting key 1 is chosen by the caller, since NotificationSetting.Key is not generated by
    // the database.
    await notifications.GetRepository<INotificationSettingRepository>().CreateOrUpdateAsync(1, "enabled");
    // One save stores the data, user and setting added above.
    await notifications.SaveChangesAsync();

    var data = notifications.GetRepository<INotificationTaskDataRepository>().GetByNotificationTaskIdDictionary(new List<long> { task.Id });
    var users = notifications.GetRepository<INotificationTaskUserRepository>().Query(notificationTaskId: task.Id);
    // Single throws unless exactly one setting has key 1; as the primary key, a key matches at
    // most one.
    var setting = notifications.GetRepository<INotificationSettingRepository>().Query(key: 1).Single();
    Console.WriteLine($"Task {task.Id} \"{tasks.GetList(new List<long> { task.Id }).Single().Description}\": "
        + $"message \"{data[task.Id].Single().Message}\" to user {users.Single().UserId}; setting {setting.Key} = {setting.Value}");
}

// The scheduler uses its own library and context, separate from the notification one.
using (var scheduler = new SchedulerRepositoryLibrary())
{
    var jobs = scheduler.GetRepository<IJobRepository>();
    // The literals 0 convert to JobPriority and JobStatus, which name no members.
    var job = jobs.Create(1, 0, 0, "Send the welcome", 0, DateTime.UtcNow, null, null);
    scheduler.SaveChanges();
    // Find and Any read the stored job, so they see it only after the save above.
    Console.WriteLine($"Job {job.Id} \"{jobs.Find(job.Id).Description}\" stored: {jobs.Any(job.Id)}");
}
