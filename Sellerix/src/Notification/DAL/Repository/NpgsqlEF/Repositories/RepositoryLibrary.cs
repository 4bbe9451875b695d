/*
 * Specializes the generic base RepositoryLibrary for NpgsqlEFContext, adding nothing beyond two
 * constructors.
 */
using Sellerix.Notification.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
    public class RepositoryLibrary : Sellerix.DAL.Repositories.RepositoryLibrary<NpgsqlEFContext>
    {
        /// <summary>
        /// Runs the base class's parameterless constructor, which decides what context is used.
        /// </summary>
        public RepositoryLibrary() { }

        public RepositoryLibrary(NpgsqlEFContext context) : base(context) { }
    }
}
