/*
 * Fixes the generic RepositoryLibrary to NpgsqlEFContext and adds no members; both constructors
 * defer to the base, one passing a supplied context.
 */
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories
{
    public class RepositoryLibrary : Sellerix.DAL.Repositories.RepositoryLibrary<NpgsqlEFContext>
    {
        public RepositoryLibrary()
        {
        }

        public RepositoryLibrary(NpgsqlEFContext context) : base(context)
        {
        }
    }
}
