using Sellerix.DAL.IRepositories;

namespace Sellerix.DAL.Repositories.DbHelper
{
    /// <summary>
    /// A context on Entity Framework; the storage-specific contexts extend it with their sets.
    /// </summary>
    public interface IEFDbContext : IBaseDbContext
    {
    }
}
