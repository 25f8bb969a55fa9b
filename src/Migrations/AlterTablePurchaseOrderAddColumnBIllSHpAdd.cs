/*
 * Adds two required address columns, CustomerBillAdd and CustomerShipAdd, each up to 255
 * characters, to dbo.Tbl_PurOrds; Down removes both.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePurchaseOrderAddColumnBIllSHpAdd : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PurOrds", "CustomerBillAdd", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_PurOrds", "CustomerShipAdd", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order in which Up added them.
            DropColumn("dbo.Tbl_PurOrds", "CustomerShipAdd");
            DropColumn("dbo.Tbl_PurOrds", "CustomerBillAdd");
        }
    }
}
