/*
 * Adds VendorDiscount and QuoteDiscount, both non-nullable doubles, to dbo.Tbl_Enquiries; Down
 * removes them.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AltertableEnquiryAddcolumnDiscountl : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "VendorDiscount", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "QuoteDiscount", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Drops run in reverse of the adds in Up, undoing this migration's schema change in
            // mirror order.
            DropColumn("dbo.Tbl_Enquiries", "QuoteDiscount");
            DropColumn("dbo.Tbl_Enquiries", "VendorDiscount");
        }
    }
}
