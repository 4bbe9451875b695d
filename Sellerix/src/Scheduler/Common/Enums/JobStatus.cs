namespace Sellerix.Scheduler.Common.Enums
{
    /// <summary>
    /// The code names no member; values are cast from numbers.
    /// </summary>
    public enum JobStatus
    {
    }
}
