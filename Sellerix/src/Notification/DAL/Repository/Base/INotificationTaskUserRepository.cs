/*
 * Declares the repository of a task's users: adding one, creating or updating one by id, and
 * querying by optional id, task, user and type.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.Notification.DAL.Models;

namespace Sellerix.Notification.DAL.Repository.Base
{
    public interface INotificationTaskUserRepository : INotificationRepository
    {
        /// <summary>
        /// notificationTask is optional. The example passes only the task id, 42 as the user id and
        /// 0 as the type.
        /// </summary>
        NotificationTaskUser Create(long notificationTaskId, long userId, byte type, NotificationTask notificationTask = null);

        NotificationTaskUser CreateOrUpdate(long id, long? notificationTaskId = null, long? userId = null, byte? type = null, NotificationTask notificationTask = null);

        Task<NotificationTaskUser> CreateOrUpdateAsync(long id, long? notificationTaskId = null, long? userId = null, byte? type = null, NotificationTask notificationTask = null, CancellationToken? cancellationToken = null);

        IQueryable<NotificationTaskUser> Query(long? id = null, long? notificationTaskId = null, long? userId = null, byte? type = null);
    }
}
