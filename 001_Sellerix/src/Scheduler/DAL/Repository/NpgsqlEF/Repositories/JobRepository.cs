using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sellerix.DAL.Repositories;
using Sellerix.Scheduler.Common.Enums;
using Sellerix.Scheduler.DAL.Models;
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories
{
    /// <summary>
    /// Repository for Job records that can search both rows already stored and jobs added to the
    /// current context but not yet saved.
    /// </summary>
    public class JobRepository : BaseRepository<Job>, IJobRepository
    {
        #region Any

        public bool Any(long id) => Query(id).Any();

        public Task<bool> AnyAsync(long id, CancellationToken? cancellationToken = null) => Query(id).AnyAsync(cancellationToken ?? CancellationToken.None);

        /// <summary>
        /// Looks only at jobs still pending in the session, so it can be true while Any(id) is
        /// false before saving.
        /// </summary>
        public bool AnyAdded(long id) => QueryAdded(id).Any();

        #endregion

        #region Count

        public int Count(long id) => Query(id).Count();

        public Task<int> CountAsync(long id, CancellationToken? cancellationToken = null) => Query(id).CountAsync(cancellationToken ?? CancellationToken.None);
       
        public int Count() => Query().Count();

        public Task<int> CountAsync(CancellationToken? cancellationToken = null) => Query().CountAsync(cancellationToken ?? CancellationToken.None);

        #endregion

        #region Create

        public Job Add(Job entry) => DbSet.Add(entry);

        public void AddRange(IEnumerable<Job> entries) => DbSet.AddRange(entries);

        /// <summary>
        /// The new job is only tracked as added; nothing reaches the database until the context is
        /// saved.
        /// </summary>
        public Job Create(byte type, byte subType, JobPriority priority, string description, JobStatus status, DateTime enqueuedTime, DateTime? startedTime, DateTime? finishedTime) => Add(new Job(type, subType, priority, description, status, enqueuedTime, startedTime, finishedTime));

        public Job CreateDefault() => Add(new Job());

        /// <summary>
        /// Null arguments leave the matching fields unchanged; a missing id yields a fresh default
        /// job, not one carrying this id.
        /// </summary>
        public Job CreateOrUpdate(long id, byte? type = null, byte? subType = null, JobPriority? priority = null, string description = null, JobStatus? status = null, DateTime? enqueuedTime = null, DateTime? startedTime = null, DateTime? finishedTime = null)
        {
            var entry = FindOrCreate(id);
            entry.Update(type, subType, priority, description, status, enqueuedTime, startedTime, finishedTime);
            return entry;
        }

        #endregion

        #region Find

        public Job Find(long id) => Query(id).FirstOrDefault();

        public Task<Job> FindAsync(long id, CancellationToken? cancellationToken = null) => Query(id).FirstOrDefaultAsync(cancellationToken ?? CancellationToken.None);

        public Job FindAdded(long id) => QueryAdded(id).FirstOrDefault();

        /// <summary>
        /// Pending jobs are checked first, so an unsaved entry wins over a stored one with the same
        /// id.
        /// </summary>
        public Job FindAll(long id) => FindAdded(id) ?? Find(id);

        /// <summary>
        /// Never returns null: when no job matches, a default job is added to the context.
        /// </summary>
        public Job FindOrCreate(long id) => FindAll(id) ?? CreateDefault();

        #endregion

        #region Query

        /// <summary>
        /// Each non-null argument adds an equality filter; passing no arguments matches every
        /// stored job.
        /// </summary>
        public IQueryable<Job> Query(long? id = null, byte? type = null, byte? subType = null, JobPriority? priority = null, string description = null, JobStatus? status = null, DateTime? enqueuedTime = null, DateTime? startedTime = null, DateTime? finishedTime = null)
        {
            IQueryable<Job> query = DbSet;

            if (id != null)
                query = query.Where(entry => entry.Id == id.Value);

            if (type != null)
                query = query.Where(entry => entry.Type == type.Value);

            if (subType != null)
                query = query.Where(entry => entry.SubType == subType.Value);

            if (priority != null)
                query = query.Where(entry => entry.Priority == priority);

            if (description != null)
                query = query.Where(entry => entry.Description == description);

            if (status != null)
                query = query.Where(entry => entry.Status == status);

            if (enqueuedTime != null)
                query = query.Where(entry => entry.EnqueuedTime == enqueuedTime);

            if (startedTime != null)
                query = query.Where(entry => entry.StartedTime == startedTime);

            if (finishedTime != null)
                query = query.Where(entry => entry.FinishedTime == finishedTime);

            return query;
        }

        /// <summary>
        /// Same filters as Query, but applied in memory to entries the context tracks as added, so
        /// they are never sent to the database.
        /// </summary>
        public IEnumerable<Job> QueryAdded(long? id = null, byte? type = null, byte? subType = null, JobPriority? priority = null, string description = null, JobStatus? status = null, DateTime? enqueuedTime = null, DateTime? startedTime = null, DateTime? finishedTime = null)
        {
            IEnumerable<Job> query = Context.Added<Job>().Select(entry => entry.Entity);

            if (id != null)
                query = query.Where(entry => entry.Id == id.Value);

            if (type != null)
                query = query.Where(entry => entry.Type == type.Value);

            if (subType != null)
                query = query.Where(entry => entry.SubType == subType.Value);

            if (priority != null)
                query = query.Where(entry => entry.Priority == priority);

            if (description != null)
                query = query.Where(entry => entry.Description == description);

            if (status != null)
                query = query.Where(entry => entry.Status == status);

            if (enqueuedTime != null)
                query = query.Where(entry => entry.EnqueuedTime == enqueuedTime);

            if (startedTime != null)
                query = query.Where(entry => entry.StartedTime == startedTime);

            if (finishedTime != null)
                query = query.Where(entry => entry.FinishedTime == finishedTime);

            return query;
        }

        #endregion

        #region Remove

        /// <summary>
        /// Only stored jobs are looked up here; an id that exists only in the pending session
        /// returns null and removes nothing.
        /// </summary>
        public Job Remove(long id)
        {
            var entry = Find(id);
            return Remove(entry);
        }

        /// <summary>
        /// A null entry returns null instead of being passed to the set.
        /// </summary>
        public Job Remove(Job entry) => entry == null ? null : DbSet.Remove(entry);

        public IEnumerable<Job> Remove(IEnumerable<Job> entries) => entries == null ? null : DbSet.RemoveRange(entries);

        #endregion
    }
}
