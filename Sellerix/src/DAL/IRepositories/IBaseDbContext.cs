using System.Threading;
using System.Threading.Tasks;

namespace Sellerix.DAL.IRepositories
{
    /// <summary>
    /// What a caller of a repository library uses of its context: saving the changes that the
    /// repositories made.
    /// </summary>
    public interface IBaseDbContext
    {
        int SaveChanges();

        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
    }
}
