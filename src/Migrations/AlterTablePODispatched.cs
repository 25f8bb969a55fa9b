namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTablePODispatched : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTablePODispatched));
        
        string IMigrationMetadata.Id
        {
            get { return "202107191203124_AlterTablePODispatched"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            RenameColumn("dbo.Tbl_PODispatchDetails", "AlrAwbNo", "LRAwbNo");
            RenameColumn("dbo.Tbl_PODispatchDetails", "BilTNo", "BilT");
            AddColumn("dbo.Tbl_PODispatchDetails", "ExpDelvDate", c => c.DateTime(nullable: false));
            DropColumn("dbo.Tbl_PODispatchDetails", "LeadTime");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Tbl_PODispatchDetails", "LeadTime", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_PODispatchDetails", "BilTNo", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_PODispatchDetails", "AlrAwbNo", c => c.String(nullable: false, maxLength: 255));
            DropColumn("dbo.Tbl_PODispatchDetails", "ExpDelvDate");
            DropColumn("dbo.Tbl_PODispatchDetails", "BilT");
            DropColumn("dbo.Tbl_PODispatchDetails", "LRAwbNo");
        }
    }
}
