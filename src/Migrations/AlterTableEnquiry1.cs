/*
 * Replaces the single vendor id and price columns of dbo.Tbl_Enquiries with three numbered vendor
 * id and price pairs, and Down swaps them back.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnquiry1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "Vendor1Id", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Enquiries", "Vendor1Price", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "Vendor2Id", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Enquiries", "Vendor2Price", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "Vendor3Id", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Enquiries", "Vendor3Price", c => c.Double(nullable: false));
            // The old columns are dropped only after the new ones exist. Their values are never
            // copied into the numbered columns, so that data is lost.
            DropColumn("dbo.Tbl_Enquiries", "VendorId");
            DropColumn("dbo.Tbl_Enquiries", "VendorPrice");
        }
        
        public override void Down()
        {
            // Re-adding the old columns restores their shape but not the data Up dropped. The
            // numbered columns are then dropped in the reverse order of Up's adds.
            AddColumn("dbo.Tbl_Enquiries", "VendorPrice", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "VendorId", c => c.String(maxLength: 255));
            DropColumn("dbo.Tbl_Enquiries", "Vendor3Price");
            DropColumn("dbo.Tbl_Enquiries", "Vendor3Id");
            DropColumn("dbo.Tbl_Enquiries", "Vendor2Price");
            DropColumn("dbo.Tbl_Enquiries", "Vendor2Id");
            DropColumn("dbo.Tbl_Enquiries", "Vendor1Price");
            DropColumn("dbo.Tbl_Enquiries", "Vendor1Id");
        }
    }
}
