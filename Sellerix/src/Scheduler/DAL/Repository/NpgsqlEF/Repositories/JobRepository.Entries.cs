/*
 * Counts, adds and removes Job entities through DbSet. Add and remove calls only change what the
 * EF6 context tracks, so nothing reaches the database until that context is saved. Counting runs
 * against whatever Query() returns.
 */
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
    public partial class JobRepository : BaseRepository<Job>, IJobRepository
    {
        #region Count

        public int Count() => Query().Count();

        /// <summary>
        /// A null token is replaced with CancellationToken.None, so the count then runs without any
        /// way to cancel it.
        /// </summary>
        public Task<int> CountAsync(CancellationToken? cancellationToken = null) => Query().CountAsync(cancellationToken ?? CancellationToken.None);

        #endregion

        #region Create

        public Job Add(Job entry) => DbSet.Add(entry);

        public void AddRange(IEnumerable<Job> entries) => DbSet.AddRange(entries);

        #endregion

        #region Remove

        /// <summary>
        /// Null input returns null here and is never passed to DbSet.Remove; the same holds for the
        /// range overload below.
        /// </summary>
        public Job Remove(Job entry) => entry == null ? null : DbSet.Remove(entry);

        public IEnumerable<Job> Remove(IEnumerable<Job> entries) => entries == null ? null : DbSet.RemoveRange(entries);

        #endregion
    }
}
