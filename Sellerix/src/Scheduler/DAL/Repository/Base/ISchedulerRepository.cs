namespace Sellerix.Scheduler.DAL.Repository.Base
{
    /// <summary>
    /// A repository of the scheduler family, as the scheduler repository library hands it out.
    /// </summary>
    public interface ISchedulerRepository
    {
    }
}
