namespace Sellerix.Notification.DAL.Repository.NpgsqlEF.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class changeRanges : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(changeRanges));
        
        string IMigrationMetadata.Id
        {
            get { return "201801161349394_changeRanges"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
