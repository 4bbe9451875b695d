/*
 * Declares what the notification library's setting repository offers: adding settings, creating or
 * updating one by its caller-chosen byte key, and querying by an optional key and value.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.Notification.DAL.Models;

namespace Sellerix.Notification.DAL.Repository.Base
{
    public interface INotificationSettingRepository : INotificationRepository
    {
        NotificationSetting Create(string? value);

        NotificationSetting CreateOrUpdate(byte key, string? value = null);

        Task<NotificationSetting> CreateOrUpdateAsync(byte key, string? value = null, CancellationToken? cancellationToken = null);

        IQueryable<NotificationSetting> Query(byte? key = null, string? value = null);
    }
}
