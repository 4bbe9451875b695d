using Sellerix.DAL.IRepositories;
using Sellerix.DAL.Repositories;
using Sellerix.Scheduler.DAL.Repository.Base;
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories
{
	/// <inheritdoc cref="ISchedulerRepositoryLibrary" />
	public class SchedulerRepositoryLibrary :
		RepositoryLibrary<NpgsqlEFContext, IBaseDbContext, ISchedulerRepository>,
		ISchedulerRepositoryLibrary
	{
		/// <inheritdoc />
		public SchedulerRepositoryLibrary()
		{
		}

		/// <inheritdoc />
		public SchedulerRepositoryLibrary(NpgsqlEFContext context) : base(context)
		{
		}
	}
}
