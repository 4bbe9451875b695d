namespace Sellerix.Notification.Common.Types
{
    /// <summary>
    /// The code names no member; values are cast from numbers.
    /// </summary>
    public enum NotificationType
    {
    }
}
