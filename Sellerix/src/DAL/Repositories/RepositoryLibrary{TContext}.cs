using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Sellerix.DAL.Repositories.DbHelper;

namespace Sellerix.DAL.Repositories
{
    /// <summary>
    /// Hands out repositories over one context, so that they share it, and saves what they
    /// changed.
    /// </summary>
    public class RepositoryLibrary<TContext> : IDisposable where TContext : BaseEntityContext, new()
    {
        private readonly bool ownsContext;

        /// <summary>
        /// Creates its own context, which it disposes when it is disposed.
        /// </summary>
        public RepositoryLibrary() : this(new TContext())
        {
            ownsContext = true;
        }

        /// <summary>
        /// Uses the caller's context and leaves its disposal to the caller.
        /// </summary>
        public RepositoryLibrary(TContext context)
        {
            Context = context;
        }

        public TContext Context { get; }

        /// <summary>
        /// A repository over the context. An interface or abstract class is served by the class
        /// that implements it among the classes beside the context.
        /// </summary>
        public TRepository GetRepository<TRepository>() where TRepository : class
        {
            var type = typeof(TRepository);
            if (type.IsAbstract)
            {
                var contextNamespace = typeof(TContext).Namespace;
                var family = contextNamespace.Substring(0, contextNamespace.LastIndexOf('.') + 1);
                type = typeof(TContext).Assembly.GetTypes().Single(x => x.IsClass && !x.IsAbstract
                    && x.Namespace?.StartsWith(family) == true && typeof(TRepository).IsAssignableFrom(x));
            }

            if (type.GetConstructor(new[] { typeof(BaseEntityContext) }) != null)
                return (TRepository)Activator.CreateInstance(type, Context);

            var repository = (TRepository)Activator.CreateInstance(type);
            type.GetProperty(nameof(BaseRepository<object>.Context)).SetValue(repository, Context);
            return repository;
        }

        public int SaveChanges() => Context.SaveChanges();

        public Task<int> SaveChangesAsync(CancellationToken cancellationToken = default) => Context.SaveChangesAsync(cancellationToken);

        public void Dispose()
        {
            if (ownsContext)
                Context.Dispose();
        }
    }
}
