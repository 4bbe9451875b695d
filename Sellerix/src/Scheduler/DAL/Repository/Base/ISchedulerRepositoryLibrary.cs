using System;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.IRepositories;

namespace Sellerix.Scheduler.DAL.Repository.Base
{
    /// <summary>
    /// Hands out the scheduler repositories over one shared context and saves what they changed.
    /// </summary>
    public interface ISchedulerRepositoryLibrary : IDisposable
    {
        IBaseDbContext Context { get; }

        TRepository GetRepository<TRepository>() where TRepository : class, ISchedulerRepository;

        int SaveChanges();

        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }
}
