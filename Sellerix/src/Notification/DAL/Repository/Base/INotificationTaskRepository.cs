/*
 * Declares the task repository of the notification library. It offers adding a task with every
 * field, creating or updating one by id, a query over optional fields, and lists chosen by id or
 * by status and ExpireAt compared with a Unix-second time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.Notification.Common.Types;
using Sellerix.Notification.DAL.Models;

namespace Sellerix.Notification.DAL.Repository.Base
{
    public interface INotificationTaskRepository : INotificationRepository
    {
        NotificationTask Create(TaskStatusType statusType, byte[] filter, NotificationType type, int senderId, string description, byte[] reward, int createAt, int? startAt, int? expireAt, int updateAt);

        /// <summary>
        /// Every field but id is optional, matching NotificationTask.Update, where a null keeps the
        /// current value.
        /// </summary>
        NotificationTask CreateOrUpdate(long id, TaskStatusType? statusType = null, byte[] filter = null, NotificationType? type = null, int? senderId = null, string description = null, byte[] reward = null, int? createAt = null, int? startAt = null, int? expireAt = null, int? updateAt = null);

        Task<NotificationTask> CreateOrUpdateAsync(long id, TaskStatusType? statusType = null, byte[] filter = null, NotificationType? type = null, int? senderId = null, string description = null, byte[] reward = null, int? createAt = null, int? startAt = null, int? expireAt = null, int? updateAt = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Takes one optional argument per field, id included.
        /// </summary>
        IQueryable<NotificationTask> Query(long? id = null, TaskStatusType? statusType = null, byte[] filter = null, NotificationType? type = null, int? senderId = null, string description = null, byte[] reward = null, int? createAt = null, int? startAt = null, int? expireAt = null, int? updateAt = null);

        /// <summary>
        /// Fetches several tasks by id in one call; the example passes one id and calls Single on
        /// the result.
        /// </summary>
        List<NotificationTask> GetList(List<long> notificationTaskIdList);

        /// <summary>
        /// Active tasks whose ExpireAt is before the current time.
        /// </summary>
        List<NotificationTask> GetActiveList();

        /// <summary>
        /// Closed tasks whose ExpireAt is before expiredAt.
        /// </summary>
        List<NotificationTask> GetExpiredList(int expiredAt);
    }
}
