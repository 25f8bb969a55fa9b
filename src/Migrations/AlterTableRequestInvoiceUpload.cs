namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableRequestInvoiceUpload : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableRequestInvoiceUpload));
        
        string IMigrationMetadata.Id
        {
            get { return "202106150917212_AlterTableRequestInvoiceUpload"; }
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
            AlterColumn("dbo.Tbl_RequestInvoiceUploads", "InvUpload", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Tbl_RequestInvoiceUploads", "InvUpload", c => c.String(maxLength: 255));
        }
    }
}
