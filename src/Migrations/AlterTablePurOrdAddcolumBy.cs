namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTablePurOrdAddcolumBy : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTablePurOrdAddcolumBy));
        
        string IMigrationMetadata.Id
        {
            get { return "202108060921537_AlterTablePurOrdAddcolumBy"; }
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
            AddColumn("dbo.Tbl_PurOrds", "POAssignBy", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_PurOrds", "POSourcedBy", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_PurOrds", "POGenerateBy", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_PurOrds", "POApprovedBy", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PurOrds", "POApprovedBy");
            DropColumn("dbo.Tbl_PurOrds", "POGenerateBy");
            DropColumn("dbo.Tbl_PurOrds", "POSourcedBy");
            DropColumn("dbo.Tbl_PurOrds", "POAssignBy");
        }
    }
}
