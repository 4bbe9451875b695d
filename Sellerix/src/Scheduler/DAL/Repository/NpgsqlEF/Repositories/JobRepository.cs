/*
 * Reads and writes Job records through an Entity Framework set, using two sources: the stored rows
 * in DbSet, and the jobs the context lists through Added<Job>(). FindAll looks in the added jobs
 * first and then in the stored rows, and FindOrCreate falls back to adding a new default Job when
 * neither has one. CreateOrUpdate builds on that chain and passes every argument to Job.Update.
 * Any, Count, Find and Remove query only the stored rows, so a job that is only in the added list
 * is seen just by AnyAdded, FindAdded and the calls built on them.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Sellerix.DAL.Repositories;
using Sellerix.Scheduler.Common.Enums;
using Sellerix.Scheduler.DAL.Models;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories
{
	/// <inheritdoc />
	public partial class JobRepository : BaseRepository<Job>, IJobRepository
	{
		/// <inheritdoc />
		public bool Any(long id) => QueryInternal(id: id).Any();

		/// <inheritdoc />
		public Task<bool> AnyAsync(long id, CancellationToken? cancellationToken = null)
			=> QueryInternal(id: id).AnyAsync(cancellationToken ?? CancellationToken.None);

		/// <inheritdoc />
		public bool AnyAdded(long id) => QueryAdded(id: id).Any();

		/// <inheritdoc />
		public int Count(long id) => QueryInternal(id: id).Count();

		/// <inheritdoc />
		public Task<int> CountAsync(long id, CancellationToken? cancellationToken = null)
			=> QueryInternal(id: id).CountAsync(cancellationToken ?? CancellationToken.None);

		/// <inheritdoc />
		public Job Create(byte type,
			byte subType,
			JobPriority priority,
			string description,
			JobStatus status,
			DateTime enqueuedTime,
			DateTime? startedTime,
			DateTime? finishedTime)
			=> Add(new Job(type: type,
				subType: subType,
				priority: priority,
				description: description,
				status: status,
				enqueuedTime: enqueuedTime,
				startedTime: startedTime,
				finishedTime: finishedTime));

		/// <inheritdoc />
		public Job CreateDefault() => Add(new Job());

		/// <inheritdoc />
		public Job CreateOrUpdate(long id,
			byte? type = null,
			byte? subType = null,
			JobPriority? priority = null,
			string description = null,
			JobStatus? status = null,
			DateTime? enqueuedTime = null,
			DateTime? startedTime = null,
			DateTime? finishedTime = null)
		{
			// Searches the added jobs, then the stored rows, and only then adds a new Job() built
			// with its default constructor, so repeated calls for one id reuse an instance that is
			// already known.
			var entry = FindOrCreate(id: id);
			// Every optional argument is forwarded as given, nulls included; how nulls are treated
			// is up to Job.Update.
			entry.Update(type: type,
				subType: subType,
				priority: priority,
				description: description,
				status: status,
				enqueuedTime: enqueuedTime,
				startedTime: startedTime,
				finishedTime: finishedTime);
			// Returns the same object the lookup or Add produced, not a copy.
			return entry;
		}

		/// <inheritdoc />
		public Job Find(long id) => QueryInternal(id: id).FirstOrDefault();

		/// <inheritdoc />
		public Task<Job> FindAsync(long id, CancellationToken? cancellationToken = null)
			=> QueryInternal(id: id).FirstOrDefaultAsync(cancellationToken ?? CancellationToken.None);

		/// <inheritdoc />
		public Job FindAdded(long id) => QueryAdded(id: id).FirstOrDefault();

		/// <inheritdoc />
		public Job FindAll(long id) => FindAdded(id: id) ?? Find(id: id);

		/// <inheritdoc />
		public Job FindOrCreate(long id) => FindAll(id: id) ?? CreateDefault();

		/// <summary>
		///     Return query on base for result sets (Don't create Job by this one!). To get Job use FindOrCreate methods.
		/// </summary>
		private IQueryable<Job> QueryInternal(long? id = null,
			byte? type = null,
			byte? subType = null,
			JobPriority? priority = null,
			string description = null,
			JobStatus? status = null,
			DateTime? enqueuedTime = null,
			DateTime? startedTime = null,
			DateTime? finishedTime = null)
		{
			// Each argument that has a value adds one Where, and these are combined with AND; with
			// all arguments null the whole set is returned. For example, id 5 with a given status
			// keeps only rows where Id is 5 and Status equals that status. The query is deferred
			// and runs only when it is enumerated, as Any, Count or FirstOrDefault do here.
			var items = DbSet.AsQueryable();
			if (id.HasValue) items = items.Where(entry => entry.Id == id.Value);
			if (type.HasValue) items = items.Where(entry => entry.Type == type.Value);
			if (subType.HasValue) items = items.Where(entry => entry.SubType == subType.Value);
			if (priority.HasValue) items = items.Where(entry => entry.Priority == priority);
			// A null description means no filter, so this method cannot select rows whose
			// Description is null.
			if (description != null) items = items.Where(entry => entry.Description == description);
			if (status.HasValue) items = items.Where(entry => entry.Status == status);
			if (enqueuedTime.HasValue) items = items.Where(entry => entry.EnqueuedTime == enqueuedTime);
			if (startedTime.HasValue) items = items.Where(entry => entry.StartedTime == startedTime);
			if (finishedTime.HasValue) items = items.Where(entry => entry.FinishedTime == finishedTime);
			return items;
		}

		/// <summary>
		///     Query of base for result sets (Don't create Job by this one!). To get Job use FindOrCreate methods.
		/// </summary>
		[Obsolete("Please move all query logic to partial Repository file")]
		public IQueryable<Job> Query(long? id = null,
			byte? type = null,
			byte? subType = null,
			JobPriority? priority = null,
			string description = null,
			JobStatus? status = null,
			DateTime? enqueuedTime = null,
			DateTime? startedTime = null,
			DateTime? finishedTime = null)
			=> QueryInternal(id: id,
				type: type,
				subType: subType,
				priority: priority,
				description: description,
				status: status,
				enqueuedTime: enqueuedTime,
				startedTime: startedTime,
				finishedTime: finishedTime);

		/// Query of base for result sets (Don't create Job by this one!). To get Job use FindOrCreate methods.
		public IEnumerable<Job> QueryAdded(long? id = null,
			byte? type = null,
			byte? subType = null,
			JobPriority? priority = null,
			string description = null,
			JobStatus? status = null,
			DateTime? enqueuedTime = null,
			DateTime? startedTime = null,
			DateTime? finishedTime = null)
		{
			// The result is an IEnumerable, so these filters run in memory through LINQ to Objects
			// and do not query the database. They run lazily each time the sequence is enumerated.
			var items = Context.Added<Job>()
				.Select(entry => entry.Entity);

			// The filters follow the same order and AND rules as QueryInternal, so both methods
			// match the same fields for the same arguments.
			if (id.HasValue)
				items = items.Where(entry => entry.Id == id.Value);
			if (type.HasValue)
				items = items.Where(entry => entry.Type == type.Value);
			if (subType.HasValue)
				items = items.Where(entry => entry.SubType == subType.Value);
			if (priority.HasValue)
				items = items.Where(entry => entry.Priority == priority.Value);
			if (description != null)
				items = items.Where(entry => entry.Description == description);
			if (status.HasValue)
				items = items.Where(entry => entry.Status == status.Value);
			if (enqueuedTime.HasValue)
				items = items.Where(entry => entry.EnqueuedTime == enqueuedTime.Value);
			if (startedTime.HasValue)
				items = items.Where(entry => entry.StartedTime == startedTime.Value);
			if (finishedTime.HasValue)
				items = items.Where(entry => entry.FinishedTime == finishedTime.Value);

			return items;
		}

		/// <inheritdoc />
		public Job Remove(long id)
		{
			// The lookup reads only the stored rows, so a job found only among the added jobs is
			// not found here. Whatever Find returns, including null when no row has this id, is
			// passed straight to the base Remove.
			var entry = Find(id: id);
			return Remove(entry);
		}
	}
}
