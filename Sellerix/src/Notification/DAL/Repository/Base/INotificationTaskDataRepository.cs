/*
 * Declares the task-text repository that the notification library hands out: adding rows, creating
 * or updating one by id, querying by optional fields, and fetching rows for several tasks at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.Notification.DAL.Models;

namespace Sellerix.Notification.DAL.Repository.Base
{
    public interface INotificationTaskDataRepository : INotificationRepository
    {
        NotificationTaskData Create(long notificationTaskId, string title, byte language, string message, NotificationTask? notificationTask = null);

        NotificationTaskData CreateOrUpdate(long id, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null, NotificationTask? notificationTask = null);

        Task<NotificationTaskData> CreateOrUpdateAsync(long id, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null, NotificationTask? notificationTask = null, CancellationToken? cancellationToken = null);

        IQueryable<NotificationTaskData> Query(long? id = null, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null);

        /// <summary>
        /// Returns a list of rows for each task id. The example reads data[task.Id].Single(), which
        /// throws when the id is missing or its list has no row or more than one.
        /// </summary>
        Dictionary<long, List<NotificationTaskData>> GetByNotificationTaskIdDictionary(List<long> notificationTaskIds);
    }
}
