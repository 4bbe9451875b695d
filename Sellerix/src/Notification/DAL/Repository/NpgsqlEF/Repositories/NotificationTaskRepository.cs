/*
 * Provides data access for NotificationTask rows on top of the generic BaseRepository keyed by
 * long. Create builds a task from all ten fields and hands it to Add. CreateOrUpdate and its async
 * form first find or create the row by id, then pass every supplied value to the entity's Update.
 * QueryInternal composes optional equality filters, which Query exposes, while the three list
 * methods apply fixed filters and run the query at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
using Sellerix.Common;

namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Repositories
{
  // DO NOT CORRECT THIS FILE
  // BECAUSE IT WILL BE OVERWRITTEN
  // THIS FILE IS AUTO-GENERATED
  // IF YOU WANT TO MAKE CHANGES, PLEASE INHERIT FROM THIS CLASS
  // CORRECT INHERITED CLASS, NOT AUTO-GENERATED!
  public class NotificationTaskRepository :
    BaseRepository<NotificationTask, long>,
    INotificationTaskRepository
  {
    public NotificationTaskRepository(
      BaseEntityContext dbContext
    ) : base(dbContext) {}

    /// <summary>
    /// Arguments reach the NotificationTask constructor by position, so their order must match it.
    /// Times are plain ints, and only startAt and expireAt may be null. The entity returned by Add
    /// is what the caller gets back.
    /// </summary>
    public NotificationTask Create(
      TaskStatusType statusType,
      byte[] filter,
      NotificationType type,
      int senderId,
      string description,
      byte[] reward,
      int createAt,
      int? startAt,
      int? expireAt,
      int updateAt
    ) => Add(
      new NotificationTask(
        
          statusType,
          filter,
          type,
          senderId,
          description,
          reward,
          createAt,
          startAt,
          expireAt,
          updateAt
      )
    );

    /// <summary>
    /// The id argument is ignored: an empty NotificationTask is passed to Add, so this call never
    /// sets the key.
    /// </summary>
    protected override NotificationTask CreateDefault(
      long id
    ) => Add(new NotificationTask());

    [Obsolete("Please use 'CreateOrUpdateAsync'")]
    public NotificationTask CreateOrUpdate(
      long id,
      TaskStatusType? statusType = null,
      byte[] filter = null,
      NotificationType? type = null,
      int? senderId = null,
      string description = null,
      byte[] reward = null,
      int? createAt = null,
      int? startAt = null,
      int? expireAt = null,
      int? updateAt = null
    )
    {
      var obj = FindOrCreate(id);

      // Every argument, including the nulls left as defaults, is forwarded to Update, so how a
      // null field is treated is decided by the entity, not here.
      obj.Update(
        statusType,
        filter,
        type,
        senderId,
        description,
        reward,
        createAt,
        startAt,
        expireAt,
        updateAt
      );

      return obj;
    }

    public async Task<NotificationTask> CreateOrUpdateAsync(
      long id,
      TaskStatusType? statusType = null,
      byte[] filter = null,
      NotificationType? type = null,
      int? senderId = null,
      string description = null,
      byte[] reward = null,
      int? createAt = null,
      int? startAt = null,
      int? expireAt = null,
      int? updateAt = null,
      CancellationToken? cancellationToken = null
    )
    {
      // The token is kept nullable and passed through unchanged.
      var obj = await FindOrCreateAsync(id, cancellationToken);

      obj.Update(
        statusType,
        filter,
        type,
        senderId,
        description,
        reward,
        createAt,
        startAt,
        expireAt,
        updateAt
      );

      return obj;
    }

    /// <summary>
    /// Each non-null argument adds one Where clause, and the chained clauses combine with AND; with
    /// every argument null, the whole DbSet is returned. For example, senderId 7 plus a type yields
    /// only rows whose SenderId is 7 and whose Type equals that value. Nothing reaches the database
    /// until the caller enumerates the result.
    /// </summary>
    private IQueryable<NotificationTask> QueryInternal(
    long? id = null,
    TaskStatusType? statusType = null,
    byte[] filter = null,
    NotificationType? type = null,
    int? senderId = null,
    string description = null,
    byte[] reward = null,
    int? createAt = null,
    int? startAt = null,
    int? expireAt = null,
    int? updateAt = null
    )
    {
      IQueryable<NotificationTask> query = DbSet;

      if (id != null)
      {
        query = query.Where(entry => entry.Id == id.Value);
      }

      if (statusType != null)
      {
        query = query.Where(entry => entry.StatusType == statusType);
      }

      if (filter != null)
      {
        query = query.Where(entry => entry.Filter == filter);
      }

      if (type != null)
      {
        query = query.Where(entry => entry.Type == type);
      }

      if (senderId != null)
      {
        query = query.Where(entry => entry.SenderId == senderId.Value);
      }

      if (description != null)
      {
        query = query.Where(entry => entry.Description == description);
      }

      if (reward != null)
      {
        query = query.Where(entry => entry.Reward == reward);
      }

      if (createAt != null)
      {
        query = query.Where(entry => entry.CreateAt == createAt.Value);
      }

      if (startAt != null)
      {
        query = query.Where(entry => entry.StartAt == startAt);
      }

      if (expireAt != null)
      {
        query = query.Where(entry => entry.ExpireAt == expireAt);
      }

      if (updateAt != null)
      {
        query = query.Where(entry => entry.UpdateAt == updateAt.Value);
      }

      return query;
    }

    /// <summary>
    /// Forwards its arguments unchanged and in the same order to QueryInternal, so a new filter has
    /// to be added to both signatures.
    /// </summary>
    [Obsolete("Please move all query logic to partial Repository file")]
    public IQueryable<NotificationTask> Query(
      long? id = null,
      TaskStatusType? statusType = null,
      byte[] filter = null,
      NotificationType? type = null,
      int? senderId = null,
      string description = null,
      byte[] reward = null,
      int? createAt = null,
      int? startAt = null,
      int? expireAt = null,
      int? updateAt = null
    ) => QueryInternal(
      id,
      statusType,
      filter,
      type,
      senderId,
      description,
      reward,
      createAt,
      startAt,
      expireAt,
      updateAt
    );

    /// <summary>
    /// Being an expression tree rather than a delegate, the Id match can be translated into the
    /// query instead of running in memory.
    /// </summary>
    protected override Expression<Func<NotificationTask, bool>> ByPk(
      long id
    ) => x => x.Id == id;

    /// <summary>
    /// Keeps tasks whose Id appears in the list; an empty list yields an empty result. ToList
    /// executes the query immediately.
    /// </summary>
    public List<NotificationTask> GetList(
      List<long> notificationTaskIdList
    ) => this
      .Where(x => notificationTaskIdList.Contains(x.Id))
      .ToList();

    /// <summary>
    /// CustomDate.Now is read as part of the filter and compared strictly with ExpireAt; tasks with
    /// a null ExpireAt fail the comparison and are left out.
    /// </summary>
    public List<NotificationTask> GetActiveList() => this
      .Where(x =>
        x.StatusType == TaskStatusType.active &&
        x.ExpireAt < CustomDate.Now
      )
      .ToList();

    /// <summary>
    /// Keeps closed tasks whose ExpireAt is strictly below the argument: with expiredAt 1000, an
    /// ExpireAt of 999 matches but 1000 does not, and a null ExpireAt never matches.
    /// </summary>
    public List<NotificationTask> GetExpiredList(
      int expiredAt
    ) => this
      .Where(x =>
        x.StatusType == TaskStatusType.close &&
        x.ExpireAt < expiredAt
      )
      .ToList();
  }
}
