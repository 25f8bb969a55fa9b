namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableAddColumnTypeAddTableImportEnquiry : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableAddColumnTypeAddTableImportEnquiry));
        
        public override void Up()
        {
            CreateTable(
                "dbo.Tbl_ImportEnquiries",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        PotentialNo = c.String(nullable: false, maxLength: 255),
                        VendorNo = c.String(maxLength: 255),
                        SubmitDate = c.DateTime(nullable: false),
                        EmailID = c.String(maxLength: 255),
                        UpdateDate = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.Tbl_Enquiries", "Type", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "Type");
            DropTable("dbo.Tbl_ImportEnquiries");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202203150944184_AlterTableAddColumnTypeAddTableImportEnquiry"; }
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
