using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Sellerix.DAL.Repositories.DbHelper
{
    /// <summary>
    /// Entity Framework context that the storage-specific contexts derive from.
    /// </summary>
    public abstract class BaseEntityContext : DbContext, IEFDbContext
    {
        /// <summary>
        /// A connection string name from the application configuration, or a connection string.
        /// </summary>
        protected BaseEntityContext(string nameOrConnectionString) : base(nameOrConnectionString)
        {
        }

        /// <summary>
        /// Turns named values into the parameters of the context's database provider.
        /// </summary>
        protected abstract object[] CreateParameters(Dictionary<string, object> dictionary);

        /// <summary>
        /// Entries of type T that are added to the context and not yet saved.
        /// </summary>
        public IEnumerable<DbEntityEntry<T>> Added<T>() where T : class
            => ChangeTracker.Entries<T>().Where(entry => entry.State == EntityState.Added);

        /// <summary>
        /// Runs a SQL command whose named values come from the dictionary, and returns the number
        /// of rows it changed.
        /// </summary>
        public int ExecuteSqlCommand(string sql, Dictionary<string, object> parameters)
            => Database.ExecuteSqlCommand(sql, CreateParameters(parameters));
    }
}
