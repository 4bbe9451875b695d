/*
 * Provides data access for NotificationTaskUser rows, each pairing a notification task id and a
 * user id with a byte type, over the generic BaseRepository keyed by long. New rows go through
 * Add. Updates first find or create the row by id, then forward the values to the entity's Update.
 * QueryInternal composes optional equality filters that Query exposes unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using Sellerix.DAL.IRepositories;
using Sellerix.DAL.Repositories.BaseRepositories;
using Sellerix.DAL.Repositories.DbHelper;
using Sellerix.Notification.Common.Types;
using Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations;
using Sellerix.Notification.DAL.Repository.Base;
using Sellerix.Notification.DAL.Models;


namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
  // DO NOT CORRECT THIS FILE
  // BECAUSE IT WILL BE OVERWRITTEN
  // THIS FILE IS AUTO-GENERATED
  // IF YOU WANT TO MAKE CHANGES, PLEASE INHERIT FROM THIS CLASS
  // CORRECT INHERITED CLASS, NOT AUTO-GENERATED!
  public class NotificationTaskUserRepository :
    BaseRepository<NotificationTaskUser, long>,
    INotificationTaskUserRepository
  {
    public NotificationTaskUserRepository(
      BaseEntityContext dbContext
    ) : base(dbContext) {}

    public NotificationTaskUser Create(
      long notificationTaskId,
      long userId,
      byte type,
      NotificationTask notificationTask = null
    ) => Add(
      new NotificationTaskUser(
        
          notificationTaskId,
          userId,
          type,
          null
      )
    );

    /// <summary>
    /// As with tasks, id is ignored and an empty entity is passed to Add.
    /// </summary>
    protected override NotificationTaskUser CreateDefault(
      long id
    ) => Add(new NotificationTaskUser());

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    public NotificationTaskUser CreateOrUpdate(
      long id,
      long? notificationTaskId = null,
      long? userId = null,
      byte? type = null,
      NotificationTask notificationTask = null
    )
    {
      var obj = FindOrCreate(id);

      // All four values, nulls included, go to Update, which also receives the navigation object
      // when one is given.
      obj.Update(
        notificationTaskId,
        userId,
        type,
        notificationTask
      );

      return obj;
    }

    public async Task<NotificationTaskUser> CreateOrUpdateAsync(
      long id,
      long? notificationTaskId = null,
      long? userId = null,
      byte? type = null,
      NotificationTask notificationTask = null,
      CancellationToken? cancellationToken = null
    )
    {
      // The nullable token is passed to FindOrCreateAsync as received.
      var obj = await FindOrCreateAsync(id, cancellationToken);

      obj.Update(
        notificationTaskId,
        userId,
        type,
        notificationTask
      );

      return obj;
    }

    /// <summary>
    /// Up to four equality filters are combined with AND. For example, notificationTaskId 3 and
    /// userId 9 narrow the result to that user's rows for task 3. With no arguments, the whole
    /// DbSet is returned, still unevaluated.
    /// </summary>
    private IQueryable<NotificationTaskUser> QueryInternal(
    long? id = null,
    long? notificationTaskId = null,
    long? userId = null,
    byte? type = null
    )
    {
      IQueryable<NotificationTaskUser> query = DbSet;

      if (id != null)
      {
        query = query.Where(entry => entry.Id == id.Value);
      }

      if (notificationTaskId != null)
      {
        query = query.Where(entry => entry.NotificationTaskId == notificationTaskId.Value);
      }

      if (userId != null)
      {
        query = query.Where(entry => entry.UserId == userId.Value);
      }

      if (type != null)
      {
        query = query.Where(entry => entry.Type == type.Value);
      }

      return query;
    }

    /// <summary>
    /// Forwards its four arguments unchanged to QueryInternal, so both signatures have to stay in
    /// step.
    /// </summary>
    [Obsolete("Please move all query logic to partial Repository file")]
    public IQueryable<NotificationTaskUser> Query(
      long? id = null,
      long? notificationTaskId = null,
      long? userId = null,
      byte? type = null
    ) => QueryInternal(
      id,
      notificationTaskId,
      userId,
      type
    );

    /// <summary>
    /// Matches a row by its Id as an expression that the query provider can translate.
    /// </summary>
    protected override Expression<Func<NotificationTaskUser, bool>> ByPk(
      long id
    ) => x => x.Id == id;
  }
}
