namespace Sellerix.Notification.DAL.Repository.Base
{
    /// <summary>
    /// A repository of the notification family, as the notification repository library hands it out.
    /// </summary>
    public interface INotificationRepository
    {
    }
}
