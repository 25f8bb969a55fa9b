namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableRequestInvoiceAddcolumns : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableRequestInvoiceAddcolumns));
        
        string IMigrationMetadata.Id
        {
            get { return "202107300640223_AlterTableRequestInvoiceAddcolumns"; }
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
            AddColumn("dbo.Tbl_RequestInvoices", "CstMtrlCode", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "ProductId", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "ModelNo", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "PrdCtgryId", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "HSNCode", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "BrandId", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "SKUNo", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_RequestInvoices", "SKUNo");
            DropColumn("dbo.Tbl_RequestInvoices", "BrandId");
            DropColumn("dbo.Tbl_RequestInvoices", "HSNCode");
            DropColumn("dbo.Tbl_RequestInvoices", "PrdCtgryId");
            DropColumn("dbo.Tbl_RequestInvoices", "ModelNo");
            DropColumn("dbo.Tbl_RequestInvoices", "ProductId");
            DropColumn("dbo.Tbl_RequestInvoices", "CstMtrlCode");
        }
    }
}
