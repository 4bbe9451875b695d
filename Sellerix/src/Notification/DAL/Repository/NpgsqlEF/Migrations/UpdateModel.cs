/*
 * Changes the notification tables in place. It drops the address, retry, send-error and
 * message-type columns, renames the type columns, and adds the language, message, status, filter,
 * reward, sender, description and Unix-second time columns.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateModel : DbMigration
    {
        /// <summary>
        /// Takes the tables that Init, addedsettings and UpdateData leave to the columns that the
        /// models map. SenderId changes from text to a number, so it is dropped and added again.
        /// </summary>
        public override void Up()
        {
            DropColumn("dbo.NotificationTaskDatas", "UserAddressType");
            DropColumn("dbo.NotificationTaskDatas", "UserAddress");
            AddColumn("dbo.NotificationTaskDatas", "Language", c => c.Short(nullable: false));
            AddColumn("dbo.NotificationTaskDatas", "Message", c => c.String(nullable: false, maxLength: 1024));
            DropColumn("dbo.NotificationTasks", "ProcessingStatus");
            DropColumn("dbo.NotificationTasks", "SenderKey");
            DropColumn("dbo.NotificationTasks", "RetryCount");
            DropColumn("dbo.NotificationTasks", "SenderId");
            DropColumn("dbo.NotificationTasks", "SendError");
            DropColumn("dbo.NotificationTasks", "EmailSubjectMessageType");
            DropColumn("dbo.NotificationTasks", "TextMessageType");
            DropColumn("dbo.NotificationTasks", "UserLanguage");
            DropColumn("dbo.NotificationTasks", "SMSSenderId");
            // A rename keeps the stored type values, where a drop and an add would lose them.
            RenameColumn("dbo.NotificationTasks", "NotificationType", "Type");
            // Holds TaskStatusType as an int, where active is 0 and close is 1.
            AddColumn("dbo.NotificationTasks", "StatusType", c => c.Int(nullable: false));
            AddColumn("dbo.NotificationTasks", "Filter", c => c.Binary());
            // Added only after the drop of SenderId above, since a table cannot hold two columns
            // with the same name.
            AddColumn("dbo.NotificationTasks", "SenderId", c => c.Int(nullable: false));
            AddColumn("dbo.NotificationTasks", "Description", c => c.String(maxLength: 256));
            AddColumn("dbo.NotificationTasks", "Reward", c => c.Binary());
            // The time columns are int, holding Unix seconds as CustomDate.Now gives them.
            AddColumn("dbo.NotificationTasks", "CreateAt", c => c.Int(nullable: false));
            AddColumn("dbo.NotificationTasks", "StartAt", c => c.Int());
            AddColumn("dbo.NotificationTasks", "ExpireAt", c => c.Int());
            AddColumn("dbo.NotificationTasks", "UpdateAt", c => c.Int(nullable: false));
            // On task users, the address type column becomes Type and keeps its values.
            RenameColumn("dbo.NotificationTaskUsers", "UserAddressType", "Type");
        }
    }
}
