using System.Data.Entity;

using Sellerix.DAL.Repositories.DbHelper;

namespace Sellerix.DAL.Repositories
{
    /// <summary>
    /// Repository of one entity type over a context that a repository library hands it.
    /// </summary>
    public abstract class BaseRepository<T> where T : class
    {
        /// <summary>
        /// The repository library sets the context after creating the repository.
        /// </summary>
        protected BaseRepository()
        {
        }

        protected BaseRepository(BaseEntityContext context)
        {
            Context = context;
        }

        public BaseEntityContext Context { get; internal set; }

        protected DbSet<T> DbSet => Context.Set<T>();
    }
}
