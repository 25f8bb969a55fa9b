namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddTableRequestInvoiceUpload : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTableRequestInvoiceUpload));
        
        string IMigrationMetadata.Id
        {
            get { return "202106150900119_AddTableRequestInvoiceUpload"; }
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
                "dbo.Tbl_RequestInvoiceUploads",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        IdInvoice = c.String(nullable: false, maxLength: 255),
                        VendorId = c.String(maxLength: 255),
                        InvUpload = c.String(maxLength: 255),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.String(maxLength: 255),
                        EditTime = c.DateTime(nullable: false),
                        EditBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Tbl_RequestInvoiceUploads");
        }
    }
}
