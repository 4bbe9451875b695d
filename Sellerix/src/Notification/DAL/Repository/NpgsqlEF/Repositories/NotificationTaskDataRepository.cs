/*
 * Repository for localized notification task texts keyed by a long id. Create and CreateOrUpdate
 * build entities and pass them to the base Add. Lookups go through FindOrCreate and ByPk. Query
 * narrows rows by optional fields, and GetByNotificationTaskIdDictionary groups the narrowed rows
 * per task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.Repositories.BaseRepositories;
using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Notification.DAL.Models;
using Sellerix.Notification.DAL.Repository.Base;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
    public class NotificationTaskDataRepository : BaseRepository<NotificationTaskData, long>, INotificationTaskDataRepository
    {
        public NotificationTaskDataRepository(BaseEntityContext dbContext) : base(dbContext) { }

        /// <summary>
        /// Adds a new row from the task id, title, language and message.
        /// </summary>
        public NotificationTaskData Create(long notificationTaskId, string title, byte language, string message, NotificationTask? notificationTask = null)
            => Add(new NotificationTaskData(notificationTaskId, title, language, message, null));

        /// <summary>
        /// Builds the entity with its parameterless constructor and adds it.
        /// </summary>
        protected override NotificationTaskData CreateDefault(long id)
            => Add(new NotificationTaskData());

        [Obsolete("Please use 'CreateOrUpdateAsync'")]
        public NotificationTaskData CreateOrUpdate(long id, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null, NotificationTask? notificationTask = null)
        {
            // Whether the row was found or just created, Update then receives every argument,
            // including the nulls.
            var entry = FindOrCreate(id);
            entry.Update(notificationTaskId, title, language, message, notificationTask);
            return entry;
        }

        public async Task<NotificationTaskData> CreateOrUpdateAsync(long id, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null, NotificationTask? notificationTask = null, CancellationToken? cancellationToken = null)
        {
            // Same flow as CreateOrUpdate, but it awaits the lookup so the caller can pass a
            // cancellation token.
            var entry = await FindOrCreateAsync(id, cancellationToken);
            entry.Update(notificationTaskId, title, language, message, notificationTask);
            return entry;
        }

        /// <summary>
        /// Every non-null argument adds an equality Where, and the clauses combine with AND. For
        /// example, language 2 with notificationTaskId 9 matches only rows that have both values.
        /// Leaving every argument null returns all rows.
        /// </summary>
        private IQueryable<NotificationTaskData> QueryInternal(long? id = null, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null)
        {
            IQueryable<NotificationTaskData> q = DbSet;

            if (id != null)
                q = q.Where(entry => entry.Id == id.Value);

            if (notificationTaskId != null)
                q = q.Where(entry => entry.NotificationTaskId == notificationTaskId.Value);

            if (title != null)
                q = q.Where(entry => entry.Title == title);

            if (language != null)
                q = q.Where(entry => entry.Language == language.Value);

            if (message != null)
                q = q.Where(entry => entry.Message == message);

            return q;
        }

        [Obsolete("Please move all query logic to partial Repository file")]
        public IQueryable<NotificationTaskData> Query(long? id = null, long? notificationTaskId = null, string? title = null, byte? language = null, string? message = null)
            => QueryInternal(id, notificationTaskId, title, language, message);

        protected override System.Linq.Expressions.Expression<Func<NotificationTaskData, bool>> ByPk(long id)
            => (x) => x.Id == id;

        /// <summary>
        /// Contains filters rows to the listed task ids. Rows are then grouped per task id, and
        /// each group becomes a list. For ids [5, 7] where only task 5 has two rows, the result is
        /// {5: [two rows]}. Ids without rows get no key, so callers should use TryGetValue. An
        /// empty list gives an empty dictionary.
        /// </summary>
        public Dictionary<long, List<NotificationTaskData>> GetByNotificationTaskIdDictionary(List<long> notificationTaskIds)
            => Query().Where(x => notificationTaskIds.Contains(x.NotificationTaskId))
                .GroupBy(x => x.NotificationTaskId)
                .ToDictionary(x => x.Key, x => x.ToList());
    }
}
