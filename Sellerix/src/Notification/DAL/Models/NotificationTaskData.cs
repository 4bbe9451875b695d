/*
 * Holds one row of a task's text, linked to its task by NotificationTaskId and, when loaded, by
 * NotificationTask. The constructor sets both links, and Update changes only the fields given
 * non-null values.
 */
using System.ComponentModel.DataAnnotations;

namespace Sellerix.Notification.DAL.Models
{
    /// <summary>
    /// The title and message of a task in one language.
    /// </summary>
    public class NotificationTaskData
    {
        public NotificationTaskData()
        {
        }

        public NotificationTaskData(long notificationTaskId, string title, byte language, string message, NotificationTask? notificationTask)
        {
            NotificationTaskId = notificationTaskId;
            Title = title;
            Language = language;
            Message = message;
            NotificationTask = notificationTask;
        }

        public long Id { get; set; }

        public long NotificationTaskId { get; set; }

        /// <summary>
        /// Entity Framework checks Required and MaxLength on save, so a null, empty or overlong
        /// title or message fails there.
        /// </summary>
        [Required]
        [MaxLength(128)]
        public string Title { get; set; }

        public byte Language { get; set; }

        [Required]
        [MaxLength(4096)]
        public string Message { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can load it through a proxy; while it is null,
        /// NotificationTaskId alone links the row to its task.
        /// </summary>
        public virtual NotificationTask? NotificationTask { get; set; }

        /// <summary>
        /// A null argument leaves its field as it is.
        /// </summary>
        public void Update(long? notificationTaskId, string? title, byte? language, string? message, NotificationTask? notificationTask)
        {
            NotificationTaskId = notificationTaskId ?? NotificationTaskId;
            Title = title ?? Title;
            Language = language ?? Language;
            Message = message ?? Message;
            // A null argument keeps the current task, so Update never clears this link.
            NotificationTask = notificationTask ?? NotificationTask;
        }
    }
}
