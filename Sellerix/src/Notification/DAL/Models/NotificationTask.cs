/*
 * Holds one stored notification task and changes it in place. The full constructor fills every
 * mapped field except Id, and Update takes a nullable argument per field so a caller can change
 * just some of them.
 */
using System.ComponentModel.DataAnnotations;

using Sellerix.Notification.Common.Types;

namespace Sellerix.Notification.DAL.Models
{
    /// <summary>
    /// A notification to send; the times are Unix seconds.
    /// </summary>
    public class NotificationTask
    {
        public NotificationTask()
        {
        }

        public NotificationTask(TaskStatusType statusType, byte[] filter, NotificationType type, int senderId, string description, byte[] reward, int createAt, int? startAt, int? expireAt, int updateAt)
        {
            StatusType = statusType;
            Filter = filter;
            Type = type;
            SenderId = senderId;
            Description = description;
            Reward = reward;
            CreateAt = createAt;
            StartAt = startAt;
            ExpireAt = expireAt;
            UpdateAt = updateAt;
        }

        /// <summary>
        /// Neither constructor sets it; as the key named Id, it takes its value when the row is
        /// stored.
        /// </summary>
        public long Id { get; set; }

        public TaskStatusType StatusType { get; set; }

        /// <summary>
        /// Opaque bytes. Update cannot clear Filter or Reward, since a null argument keeps the old
        /// array.
        /// </summary>
        public byte[] Filter { get; set; }

        public NotificationType Type { get; set; }

        public int SenderId { get; set; }

        /// <summary>
        /// Entity Framework validation rejects a longer value when the context is saved.
        /// </summary>
        [MaxLength(2048)]
        public string Description { get; set; }

        public byte[] Reward { get; set; }

        public int CreateAt { get; set; }

        /// <summary>
        /// Null means no start or expiry time. Update cannot set StartAt or ExpireAt back to null
        /// once they hold a value.
        /// </summary>
        public int? StartAt { get; set; }

        public int? ExpireAt { get; set; }

        public int UpdateAt { get; set; }

        /// <summary>
        /// A null argument leaves its field as it is.
        /// </summary>
        public void Update(TaskStatusType? statusType, byte[] filter, NotificationType? type, int? senderId, string description, byte[] reward, int? createAt, int? startAt, int? expireAt, int? updateAt)
        {
            // A value of the nullable enum replaces the field. For example,
            // Update(TaskStatusType.close, null, …, null) sets close and leaves every other field
            // as it was.
            StatusType = statusType ?? StatusType;
            Filter = filter ?? Filter;
            Type = type ?? Type;
            SenderId = senderId ?? SenderId;
            Description = description ?? Description;
            Reward = reward ?? Reward;
            CreateAt = createAt ?? CreateAt;
            StartAt = startAt ?? StartAt;
            ExpireAt = expireAt ?? ExpireAt;
            UpdateAt = updateAt ?? UpdateAt;
        }
    }
}
