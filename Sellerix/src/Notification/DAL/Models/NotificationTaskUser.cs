namespace Sellerix.Notification.DAL.Models
{
    /// <summary>
    /// A user whom a task is sent to, and the type of the user's address.
    /// </summary>
    public class NotificationTaskUser
    {
        public NotificationTaskUser()
        {
        }

        public NotificationTaskUser(long notificationTaskId, long userId, byte type, NotificationTask notificationTask)
        {
            NotificationTaskId = notificationTaskId;
            UserId = userId;
            Type = type;
            NotificationTask = notificationTask;
        }

        public long Id { get; set; }

        public long NotificationTaskId { get; set; }

        public long UserId { get; set; }

        public byte Type { get; set; }

        public virtual NotificationTask NotificationTask { get; set; }

        /// <summary>
        /// A null argument leaves its field as it is.
        /// </summary>
        public void Update(long? notificationTaskId, long? userId, byte? type, NotificationTask notificationTask)
        {
            NotificationTaskId = notificationTaskId ?? NotificationTaskId;
            UserId = userId ?? UserId;
            Type = type ?? Type;
            NotificationTask = notificationTask ?? NotificationTask;
        }
    }
}
