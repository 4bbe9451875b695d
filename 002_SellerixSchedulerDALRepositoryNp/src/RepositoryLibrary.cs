using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories
{
    /// <summary>
    /// Fixes the generic base repository to NpgsqlEFContext so callers need not name the context
    /// type.
    /// </summary>
    public class RepositoryLibrary : Sellerix.DAL.Repositories.RepositoryLibrary<NpgsqlEFContext>
    {
        public RepositoryLibrary() { }
        /// <summary>
        /// Passes a caller-owned context to the base class so several repositories can share it.
        /// </summary>
        public RepositoryLibrary(NpgsqlEFContext context) : base(context) { }
    }
}
