/*
 * Drives the job repository through SchedulerRepositoryLibrary. It covers lookups, counts, queries
 * and removal of stored jobs, lookups expected to prefer jobs added but not yet saved, raw SQL
 * through the context, and which library owns the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellerix.Notification.DAL.Repository.Base;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories;
using Sellerix.Scheduler.Common.Enums;
using Sellerix.Scheduler.DAL.Models;
using Sellerix.Scheduler.DAL.Repository;
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories;
using Xunit;

namespace Sellerix.Tests
{
    [Collection("Database")]
    public class SchedulerTests
    {
        private static readonly DateTime Enqueued = new DateTime(2021, 5, 6, 7, 8, 9);

        [Fact]
        public async Task StoredJobsAreFoundCountedQueriedAndRemoved()
        {
            using var library = new SchedulerRepositoryLibrary();
            var jobs = library.GetRepository<IJobRepository>();
            var job = jobs.Create(1, 2, (JobPriority)3, "stored", (JobStatus)4, Enqueued, null, null);
            // The CreateDefault job is expected to be added to the context, since SaveChanges
            // writes it and it is removed below.
            var other = jobs.CreateDefault();
            other.Description = "stored";
            var third = new Job(1, 2, 0, "range", 0, Enqueued, null, null);
            var repository = (JobRepository)jobs;
            // The job that Add returns goes into AddRange beside third; only two "range" rows are
            // expected afterwards, so passing it again adds no second copy.
            repository.AddRange(new[] { third, repository.Add(new Job(1, 2, 0, "range", 0, Enqueued, null, null)) });
            library.SaveChanges();

            jobs.CreateOrUpdate(job.Id, startedTime: Enqueued.AddHours(1));
            library.SaveChanges();

            Assert.True(jobs.Any(job.Id) && await jobs.AnyAsync(job.Id));
            Assert.Equal((1, 1), (jobs.Count(job.Id), await jobs.CountAsync(job.Id)));
            Assert.Equal(Enqueued.AddHours(1), (await jobs.FindAsync(job.Id)).StartedTime);
            Assert.Equal(job.Id, repository.Query(type: 1, subType: 2, priority: (JobPriority)3, description: "stored", status: (JobStatus)4, enqueuedTime: Enqueued).Single().Id);
            Assert.Equal(repository.Count(), await repository.CountAsync());
            Assert.Equal(2, repository.Query(description: "range").Count());

            // Removing by id or by entity is expected to hand back the very instance that was
            // tracked; removing a list returns what it removed, and an unknown id gives null.
            Assert.Same(job, jobs.Remove(job.Id));
            Assert.Same(other, repository.Remove(other));
            Assert.Equal(2, repository.Remove(repository.Query(description: "range").ToList()).Count());
            Assert.Null(jobs.Remove(-1));
            library.SaveChanges();
            Assert.False(jobs.Any(job.Id) || jobs.Any(other.Id) || repository.Query(description: "range").Any());
        }

        [Fact]
        public void PendingJobsAreFoundBeforeStoredOnes()
        {
            using var library = new SchedulerRepositoryLibrary();
            var jobs = library.GetRepository<IJobRepository>();
            var stored = jobs.Create(5, 0, 0, "stored", 0, Enqueued, null, null);
            library.SaveChanges();

            var pending = jobs.CreateDefault();
            // The pending job takes the stored job's Id without being saved, so one job with that
            // Id is in the database and another only added to the context.
            pending.Id = stored.Id;
            pending.Description = "pending";

            // AnyAdded, FindAdded, FindAll, FindOrCreate and QueryAdded are expected to return the
            // pending instance, while Find returns the stored job.
            Assert.True(jobs.AnyAdded(stored.Id));
            Assert.Same(pending, jobs.FindAdded(stored.Id));
            Assert.Same(pending, jobs.FindAll(stored.Id));
            Assert.Same(pending, jobs.FindOrCreate(stored.Id));
            Assert.Same(pending, ((JobRepository)jobs).QueryAdded(description: "pending").Single());
            Assert.Equal("stored", jobs.Find(stored.Id).Description);
            Assert.Null(jobs.FindAdded(-1));
            // No job has Id -1, so CreateOrUpdate makes a new unsaved job with Id 0.
            var created = jobs.CreateOrUpdate(-1, description: "created");
            Assert.True(created.Id == 0 && jobs.AnyAdded(0) && !jobs.Any(-1));
        }

        [Fact]
        public void SqlWithNamedValuesRunsThroughTheContext()
        {
            using var context = new NpgsqlEFContext();
            var changed = context.ExecuteSqlCommand("UPDATE dbo.\"Jobs\" SET \"Description\" = @description WHERE \"Id\" = -1",
                new Dictionary<string, object> { ["description"] = "none" });

            Assert.Equal(0, changed);
        }

        [Fact]
        public void LibrariesShareOneContextAndLeaveACallersContextOpen()
        {
            using var context = new NpgsqlEFContext();
            // Given a context, the library and its repositories use that same instance, and a
            // second RepositoryLibrary over it sees the added job through QueryAdded.
            using (var library = new SchedulerRepositoryLibrary(context))
            {
                Assert.Same(context, library.Context);
                Assert.Same(context, ((JobRepository)library.GetRepository<IJobRepository>()).Context);
                library.GetRepository<IJobRepository>().Create(6, 0, 0, "shared", 0, Enqueued, null, null);
                Assert.Single(new Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Repositories.RepositoryLibrary(context).GetRepository<JobRepository>().QueryAdded(description: "shared"));
            }
            // Disposing the library leaves the caller's context usable, and the one added job is
            // written now.
            Assert.Equal(1, context.SaveChanges());

            // Built without a context, the library owns one; after Dispose, a repository taken
            // from it throws InvalidOperationException as soon as a query runs.
            var owned = new NotificationRepositoryLibrary();
            var setting = owned.GetRepository<INotificationSettingRepository>();
            owned.Dispose();
            Assert.Throws<InvalidOperationException>(() => setting.Query().ToList());
        }
    }
}
