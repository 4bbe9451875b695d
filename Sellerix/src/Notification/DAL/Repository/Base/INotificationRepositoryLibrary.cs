using System;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.IRepositories;

namespace Sellerix.Notification.DAL.Repository.Base
{
    /// <summary>
    /// Hands out the notification repositories over one shared context and saves what they changed.
    /// </summary>
    public interface INotificationRepositoryLibrary : IDisposable
    {
        IBaseDbContext Context { get; }

        TRepository GetRepository<TRepository>() where TRepository : class, INotificationRepository;

        int SaveChanges();

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }
}
