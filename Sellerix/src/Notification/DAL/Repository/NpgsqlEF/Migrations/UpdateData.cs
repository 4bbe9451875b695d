/*
 * Migration that adds a required Title column of at most 128 characters to
 * dbo.NotificationTaskDatas; Down removes it.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateData : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.NotificationTaskDatas", "Title", c => c.String(nullable: false, maxLength: 128));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored title.
            DropColumn("dbo.NotificationTaskDatas", "Title");
        }
    }
}
