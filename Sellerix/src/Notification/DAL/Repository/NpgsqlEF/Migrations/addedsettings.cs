/*
 * A migration that adds NotificationSettings, a key/value table keyed by a short integer; Down
 * drops it again.
 */
namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addedsettings : DbMigration
    {
        public override void Up()
        {
            // Key is the primary key, so each setting key appears only once; Value is an
            // unbounded, nullable string.
            CreateTable(
                "dbo.NotificationSettings",
                c => new
                    {
                        Key = c.Short(nullable: false),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.Key);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.NotificationSettings");
        }
    }
}
