/*
 * An Entity Framework 6 code-first migration that creates the notification task schema.
 * NotificationTasks is the parent table, and NotificationTaskDatas and NotificationTaskUsers each
 * hold child rows tied to it by NotificationTaskId. Up builds the three tables and Down removes
 * them, dropping the constraints before the tables.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Init : DbMigration
    {
        public override void Up()
        {
            // Each data row belongs to exactly one task. Deleting a task cascades to its rows, and
            // the index on NotificationTaskId serves lookups by task. UserAddress is nullable and
            // holds at most 256 characters.
            CreateTable(
                "dbo.NotificationTaskDatas",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        NotificationTaskId = c.Long(nullable: false),
                        UserAddressType = c.Short(nullable: false),
                        UserAddress = c.String(maxLength: 256),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.NotificationTasks", t => t.NotificationTaskId, cascadeDelete: true)
                .Index(t => t.NotificationTaskId);
            
            // Only SenderKey, SendError, SenderId, TextMessageType and UserLanguage accept nulls;
            // every other column is required.
            CreateTable(
                "dbo.NotificationTasks",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProcessingStatus = c.Short(nullable: false),
                        SenderKey = c.Binary(),
                        RetryCount = c.Short(nullable: false),
                        NotificationType = c.Int(nullable: false),
                        SenderId = c.String(maxLength: 256),
                        SendError = c.Binary(),
                        EmailSubjectMessageType = c.Int(nullable: false),
                        TextMessageType = c.Int(),
                        UserLanguage = c.Int(),
                        SMSSenderId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // This table repeats the data table's link pattern: a required task reference, cascade
            // delete and an index on NotificationTaskId.
            CreateTable(
                "dbo.NotificationTaskUsers",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        NotificationTaskId = c.Long(nullable: false),
                        UserId = c.Long(nullable: false),
                        UserAddressType = c.Short(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.NotificationTasks", t => t.NotificationTaskId, cascadeDelete: true)
                .Index(t => t.NotificationTaskId);
            
        }
        
        public override void Down()
        {
            // The foreign keys go first so that NotificationTasks can be dropped while its child
            // tables still exist.
            DropForeignKey("dbo.NotificationTaskUsers", "NotificationTaskId", "dbo.NotificationTasks");
            DropForeignKey("dbo.NotificationTaskDatas", "NotificationTaskId", "dbo.NotificationTasks");
            DropIndex("dbo.NotificationTaskUsers", new[] { "NotificationTaskId" });
            DropIndex("dbo.NotificationTaskDatas", new[] { "NotificationTaskId" });
            // With the constraints already removed, the order in which these tables are dropped no
            // longer matters.
            DropTable("dbo.NotificationTaskUsers");
            DropTable("dbo.NotificationTasks");
            DropTable("dbo.NotificationTaskDatas");
        }
    }
}
