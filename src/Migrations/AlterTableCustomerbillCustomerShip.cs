namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableCustomerbillCustomerShip : DbMigration, IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AlterTableCustomerbillCustomerShip));
        
        string IMigrationMetadata.Id
        {
            get { return "202204031241186_AlterTableCustomerbillCustomerShip"; }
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
            AlterColumn("dbo.Tbl_CustomerBillingAddress", "Address", c => c.String(nullable: false, maxLength: 4000));
            AlterColumn("dbo.Tbl_CustomerShippingAddress", "Address", c => c.String(nullable: false, maxLength: 4000));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Tbl_CustomerShippingAddress", "Address", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_CustomerBillingAddress", "Address", c => c.String(maxLength: 4000));
        }
    }
}
