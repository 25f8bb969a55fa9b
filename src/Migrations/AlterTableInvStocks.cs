/*
 * Adds a required VendorInvoice text column of up to 255 characters to dbo.Tbl_InvStocks; Down
 * drops it again to undo the change.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableInvStocks : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_InvStocks", "VendorInvoice", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_InvStocks", "VendorInvoice");
        }
    }
}
