namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableCustomer1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableCustomer1));
        
        string IMigrationMetadata.Id
        {
            get { return "202206080733578_AlterTableCustomer1"; }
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
            AlterColumn("dbo.Tbl_CustomerBillingAddress", "GSTNo", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_Customers", "CINNo", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Tbl_Customers", "CINNo", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dbo.Tbl_CustomerBillingAddress", "GSTNo", c => c.String(nullable: false, maxLength: 255));
        }
    }
}
