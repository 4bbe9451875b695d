/*
 * Repository for notification settings keyed by a byte. Create and CreateOrUpdate build entities
 * and hand them to the base Add. Lookups go through FindOrCreate and the ByPk predicate.
 * QueryInternal builds optional equality filters over the DbSet.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.Repositories.BaseRepositories;
using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Notification.DAL.Models;
using Sellerix.Notification.DAL.Repository.Base;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
    public class NotificationSettingRepository : BaseRepository<NotificationSetting, byte>, INotificationSettingRepository
    {
        public NotificationSettingRepository(BaseEntityContext dbContext) : base(dbContext) { }

        public NotificationSetting Create(string? value)
            => Add(new NotificationSetting(value));

        /// <summary>
        /// Builds a setting that carries only the requested key, so later updates fill in the
        /// value.
        /// </summary>
        protected override NotificationSetting CreateDefault(byte key)
            => Add(new NotificationSetting { Key = key });

        [Obsolete("Please use 'CreateOrUpdateAsync'")]
        public NotificationSetting CreateOrUpdate(byte key, string? value = null)
        {
            // Update runs whether the row was found or newly created, so the given value ends up
            // on the returned entity in both cases.
            var entry = FindOrCreate(key);
            entry.Update(value);
            return entry;
        }

        public async Task<NotificationSetting> CreateOrUpdateAsync(byte key, string? value = null, CancellationToken? cancellationToken = null)
        {
            var entry = await FindOrCreateAsync(key, cancellationToken);
            entry.Update(value);
            return entry;
        }

        /// <summary>
        /// Each non-null argument adds a Where clause, and the clauses combine with AND. A null
        /// argument applies no filter, so calling with no arguments returns the whole set.
        /// </summary>
        private IQueryable<NotificationSetting> QueryInternal(byte? key = null, string? value = null)
        {
            IQueryable<NotificationSetting> q = DbSet;

            if (key != null)
                q = q.Where(entry => entry.Key == key.Value);

            if (value != null)
                q = q.Where(entry => entry.Value == value);

            return q;
        }

        [Obsolete("Please move all query logic to partial Repository file")]
        public IQueryable<NotificationSetting> Query(byte? key = null, string? value = null)
            => QueryInternal(key, value);

        /// <summary>
        /// An expression rather than a delegate, so EF can translate the key comparison into SQL.
        /// </summary>
        protected override System.Linq.Expressions.Expression<Func<NotificationSetting, bool>> ByPk(byte key)
            => (x) => x.Key == key;
    }
}
