namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddTableImportPurchaseOrder : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTableImportPurchaseOrder));
        
        public override void Up()
        {
            CreateTable(
                "dbo.Tbl_ImportPurchaseOrders",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        PONo = c.String(nullable: false, maxLength: 255),
                        VendorNo = c.String(maxLength: 255),
                        SubmitDate = c.DateTime(nullable: false),
                        EmailID = c.String(maxLength: 255),
                        UpdateDate = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Tbl_ImportPurchaseOrders");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202203161312059_AddTableImportPurchaseOrder"; }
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
