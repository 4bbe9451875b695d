/*
 * Holds one scheduler job and changes it in place. The constructor sets every mapped field except
 * Id, and Update takes a nullable argument per field so a caller can change some of them; its
 * times are DateTime values, not Unix seconds.
 */
using System;

using Sellerix.Scheduler.Common.Enums;

namespace Sellerix.Scheduler.DAL.Models
{
    /// <summary>
    /// A job in the scheduler's queue.
    /// </summary>
    public class Job
    {
        public Job()
        {
        }

        public Job(byte type, byte subType, JobPriority priority, string description, JobStatus status, DateTime enqueuedTime, DateTime? startedTime, DateTime? finishedTime)
        {
            Type = type;
            SubType = subType;
            Priority = priority;
            Description = description;
            Status = status;
            EnqueuedTime = enqueuedTime;
            StartedTime = startedTime;
            FinishedTime = finishedTime;
        }

        /// <summary>
        /// An identity column in the Init migration, so it holds its real value only once the job
        /// is saved.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Type and SubType are bytes stored in smallint columns.
        /// </summary>
        public byte Type { get; set; }

        public byte SubType { get; set; }

        /// <summary>
        /// Priority and Status name no members, so they are set by casting numbers and stored as
        /// int.
        /// </summary>
        public JobPriority Priority { get; set; }

        public string Description { get; set; }

        public JobStatus Status { get; set; }

        public DateTime EnqueuedTime { get; set; }

        /// <summary>
        /// Null until set. Update cannot reset StartedTime or FinishedTime to null, since a null
        /// argument keeps the old value.
        /// </summary>
        public DateTime? StartedTime { get; set; }

        public DateTime? FinishedTime { get; set; }

        /// <summary>
        /// A null argument leaves its field as it is.
        /// </summary>
        public void Update(byte? type, byte? subType, JobPriority? priority, string description, JobStatus? status, DateTime? enqueuedTime, DateTime? startedTime, DateTime? finishedTime)
        {
            Type = type ?? Type;
            SubType = subType ?? SubType;
            Priority = priority ?? Priority;
            Description = description ?? Description;
            Status = status ?? Status;
            EnqueuedTime = enqueuedTime ?? EnqueuedTime;
            StartedTime = startedTime ?? StartedTime;
            FinishedTime = finishedTime ?? FinishedTime;
        }
    }
}
