using Sellerix.DAL.Repositories.DbHelper;

namespace Sellerix.DAL.Repositories
{
    /// <summary>
    /// A repository library of one family: it hands out the repositories of type TIRepository by
    /// their interface and shows its context as TIContext.
    /// </summary>
    public class RepositoryLibrary<TContext, TIContext, TIRepository> : RepositoryLibrary<TContext>
        where TContext : BaseEntityContext, TIContext, new()
        where TIContext : class
        where TIRepository : class
    {
        public RepositoryLibrary()
        {
        }

        public RepositoryLibrary(TContext context) : base(context)
        {
        }

        public new TIContext Context => base.Context;

        public new TRepository GetRepository<TRepository>() where TRepository : class, TIRepository
            => base.GetRepository<TRepository>();
    }
}
