namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableRequestInvoice1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableRequestInvoice1));
        
        public override void Up()
        {
            AddColumn("dbo.Tbl_RequestInvoices", "ContactNo", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoices", "ContactPerson", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_RequestInvoiceUploads", "InvoiceNo", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_RequestInvoiceUploads", "InvoiceNo");
            DropColumn("dbo.Tbl_RequestInvoices", "ContactPerson");
            DropColumn("dbo.Tbl_RequestInvoices", "ContactNo");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202107011039317_AlterTableRequestInvoice1"; }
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
