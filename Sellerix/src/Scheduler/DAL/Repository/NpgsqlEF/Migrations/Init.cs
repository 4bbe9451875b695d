/*
 * Creates the scheduler's Jobs table in the dbo schema, with one column per Job field and Id as
 * the identity bigint primary key.
 */
namespace Sellerix.Scheduler.DAL.Repository.NpgsqlEF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Init : DbMigration
    {
        public override void Up()
        {
            // Type and SubType are smallint for the byte fields and Priority and Status int for
            // the enums; only Description, StartedTime and FinishedTime allow null.
            CreateTable(
                "dbo.Jobs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Type = c.Short(nullable: false),
                        SubType = c.Short(nullable: false),
                        Priority = c.Int(nullable: false),
                        Description = c.String(),
                        Status = c.Int(nullable: false),
                        EnqueuedTime = c.DateTime(nullable: false),
                        StartedTime = c.DateTime(),
                        FinishedTime = c.DateTime(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
    }
}
