/*
 * Adds three non-nullable double discount columns to dbo.Tbl_Enquiries, one per numbered vendor,
 * and drops them on downgrade.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AltertableEnquiryAddcolumnDiscount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "Vendor1Discount", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "Vendor2Discount", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "Vendor3Discount", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them, so the downgrade
            // mirrors the upgrade.
            DropColumn("dbo.Tbl_Enquiries", "Vendor3Discount");
            DropColumn("dbo.Tbl_Enquiries", "Vendor2Discount");
            DropColumn("dbo.Tbl_Enquiries", "Vendor1Discount");
        }
    }
}
