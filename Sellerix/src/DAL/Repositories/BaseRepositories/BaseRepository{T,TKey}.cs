using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.Repositories.DbHelper;

namespace Sellerix.DAL.Repositories.BaseRepositories
{
    /// <summary>
    /// Repository of an entity with a primary key of type TKey; it is itself a query over the
    /// stored entities, run in the database.
    /// </summary>
    public abstract class BaseRepository<T, TKey> : Sellerix.DAL.Repositories.BaseRepository<T>, IQueryable<T> where T : class
    {
        protected BaseRepository(BaseEntityContext dbContext) : base(dbContext)
        {
        }

        public T Add(T entry) => DbSet.Add(entry);

        /// <summary>
        /// Adds a new entity for the key to the context.
        /// </summary>
        protected abstract T CreateDefault(TKey key);

        /// <summary>
        /// The predicate that selects the entity with the key.
        /// </summary>
        protected abstract Expression<Func<T, bool>> ByPk(TKey key);

        /// <summary>
        /// Entities in the context are checked before the database; when neither has the key, a
        /// default entity is added.
        /// </summary>
        public T FindOrCreate(TKey key)
            => DbSet.Local.AsQueryable().FirstOrDefault(ByPk(key)) ?? DbSet.FirstOrDefault(ByPk(key)) ?? CreateDefault(key);

        public async Task<T> FindOrCreateAsync(TKey key, CancellationToken? cancellationToken = null)
            => DbSet.Local.AsQueryable().FirstOrDefault(ByPk(key))
                ?? await DbSet.FirstOrDefaultAsync(ByPk(key), cancellationToken ?? CancellationToken.None)
                ?? CreateDefault(key);

        Type IQueryable.ElementType => ((IQueryable)DbSet).ElementType;

        Expression IQueryable.Expression => ((IQueryable)DbSet).Expression;

        IQueryProvider IQueryable.Provider => ((IQueryable)DbSet).Provider;

        IEnumerator<T> IEnumerable<T>.GetEnumerator() => ((IEnumerable<T>)DbSet).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)DbSet).GetEnumerator();
    }
}
