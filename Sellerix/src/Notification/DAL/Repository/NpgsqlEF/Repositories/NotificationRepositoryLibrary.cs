/*
 * Connects the generic repository library to the Npgsql EF context and the notification repository
 * interface; one constructor takes no arguments, the other passes a given context to the base.
 */
using Sellerix.DAL.IRepositories;
using Sellerix.DAL.Repositories;
using Sellerix.Notification.DAL.Repository.Base;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
    public class NotificationRepositoryLibrary : RepositoryLibrary<NpgsqlEFContext, IBaseDbContext, INotificationRepository>, INotificationRepositoryLibrary
    {
        public NotificationRepositoryLibrary() { }
        public NotificationRepositoryLibrary(NpgsqlEFContext context) : base(context) { }
    }
}
