/*
 * Declares the Entity Framework contract for the scheduler context, adding a Jobs set to
 * IEFDbContext.
 */
using System.Data.Entity;

using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Scheduler.DAL.Models;

namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.DBHelpers
{
    public interface INpgsqlEFContext : IEFDbContext
    {
        DbSet<Job> Jobs { get; set; } 
    }
}
