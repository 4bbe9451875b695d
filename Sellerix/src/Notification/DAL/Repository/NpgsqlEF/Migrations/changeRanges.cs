/*
 * Migration that widens the Message limit from 1024 to 4096 characters and the Description limit
 * from 256 to 2048; Down restores the old limits.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class changeRanges : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.NotificationTaskDatas", "Message", c => c.String(nullable: false, maxLength: 4096));
            AlterColumn("dbo.NotificationTasks", "Description", c => c.String(maxLength: 2048));
        }
        
        public override void Down()
        {
            // Down narrows the columns in the reverse order of Up, and stored values longer than
            // 256 or 1024 characters no longer fit the old sizes.
            AlterColumn("dbo.NotificationTasks", "Description", c => c.String(maxLength: 256));
            AlterColumn("dbo.NotificationTaskDatas", "Message", c => c.String(nullable: false, maxLength: 1024));
        }
    }
}
