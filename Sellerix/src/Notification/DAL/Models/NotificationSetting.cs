using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sellerix.Notification.DAL.Models
{
    /// <summary>
    /// A setting value stored under a key that the caller chooses.
    /// </summary>
    public class NotificationSetting
    {
        public NotificationSetting()
        {
        }

        public NotificationSetting(string? value)
        {
            Value = value;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public byte Key { get; set; }

        public string? Value { get; set; }

        /// <summary>
        /// A null value leaves the stored one as it is.
        /// </summary>
        public void Update(string? value)
        {
            if (value != null)
                Value = value;
        }
    }
}
