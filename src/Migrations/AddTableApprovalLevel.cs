namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddTableApprovalLevel : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTableApprovalLevel));
        
        string IMigrationMetadata.Id
        {
            get { return "202206101113525_AddTableApprovalLevel"; }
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
            CreateTable(
                "dbo.Tbl_ApprovalLevels",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        DocumentType = c.String(nullable: false, maxLength: 255),
                        DocumentNo = c.Double(nullable: false),
                        UserName = c.String(nullable: false, maxLength: 255),
                        ModuleId = c.String(maxLength: 255),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.Tbl_Enquiries", "QuotedDate", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "QuotedDate");
            DropTable("dbo.Tbl_ApprovalLevels");
        }
    }
}
