/*
 * Swaps two nullable columns on dbo.Tbl_Quotations for two others: Up adds QuotationNumber and
 * CustomerBillingAddress and drops VEnqNumber and VendorBillingAddress, and Down reverses that.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableQuotationE : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Quotations", "QuotationNumber", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Quotations", "CustomerBillingAddress", c => c.String(maxLength: 255));
            // Nothing copies the dropped columns' data into the new ones, so existing rows lose
            // those values and start with null in the added columns.
            DropColumn("dbo.Tbl_Quotations", "VEnqNumber");
            DropColumn("dbo.Tbl_Quotations", "VendorBillingAddress");
        }
        
        public override void Down()
        {
            // Down recreates the dropped columns with the same 255-character type, but their
            // former values are not restored.
            AddColumn("dbo.Tbl_Quotations", "VendorBillingAddress", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Quotations", "VEnqNumber", c => c.String(maxLength: 255));
            DropColumn("dbo.Tbl_Quotations", "CustomerBillingAddress");
            DropColumn("dbo.Tbl_Quotations", "QuotationNumber");
        }
    }
}
