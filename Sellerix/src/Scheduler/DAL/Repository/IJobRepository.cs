using System;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.Scheduler.Common.Enums;
using Sellerix.Scheduler.DAL.Models;
using Sellerix.Scheduler.DAL.Repository.Base;

namespace Sellerix.Scheduler.DAL.Repository
{
    /// <summary>
    /// Jobs stored in the database, and jobs added to the context but not yet saved.
    /// </summary>
    public interface IJobRepository : ISchedulerRepository
    {
        /// <summary>
        /// Whether a stored job has the id.
        /// </summary>
        bool Any(long id);

        /// <summary>
        /// Whether a stored job has the id.
        /// </summary>
        Task<bool> AnyAsync(long id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Whether a job added but not yet saved has the id.
        /// </summary>
        bool AnyAdded(long id);

        /// <summary>
        /// The number of stored jobs with the id.
        /// </summary>
        int Count(long id);

        /// <summary>
        /// The number of stored jobs with the id.
        /// </summary>
        Task<int> CountAsync(long id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Adds a new job to the context; it is stored when the context is saved.
        /// </summary>
        Job Create(byte type, byte subType, JobPriority priority, string description, JobStatus status, DateTime enqueuedTime, DateTime? startedTime, DateTime? finishedTime);

        /// <summary>
        /// Adds a new job with default values to the context.
        /// </summary>
        Job CreateDefault();

        /// <summary>
        /// Updates the job with the id, or a new default job when there is none; a null argument
        /// leaves its field as it is.
        /// </summary>
        Job CreateOrUpdate(long id, byte? type = null, byte? subType = null, JobPriority? priority = null, string description = null, JobStatus? status = null, DateTime? enqueuedTime = null, DateTime? startedTime = null, DateTime? finishedTime = null);

        /// <summary>
        /// The stored job with the id, or null.
        /// </summary>
        Job Find(long id);

        /// <summary>
        /// The stored job with the id, or null.
        /// </summary>
        Task<Job> FindAsync(long id, CancellationToken? cancellationToken = null);

        /// <summary>
        /// The job added but not yet saved with the id, or null.
        /// </summary>
        Job FindAdded(long id);

        /// <summary>
        /// The added job with the id, else the stored one, or null.
        /// </summary>
        Job FindAll(long id);

        /// <summary>
        /// The added or stored job with the id, else a new default job.
        /// </summary>
        Job FindOrCreate(long id);

        /// <summary>
        /// Removes the stored job with the id and returns it, or null when there is none.
        /// </summary>
        Job Remove(long id);
    }
}
