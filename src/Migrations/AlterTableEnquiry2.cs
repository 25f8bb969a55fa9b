/*
 * Adds vendor id, vendor price and margin columns to dbo.Tbl_Enquiries. Its Id sorts after
 * AlterTableEnquiry1's, so it brings back the two columns that migration dropped.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnquiry2 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "VendorId", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_Enquiries", "VendorPrice", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_Enquiries", "Margin", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Drops in the reverse order of Up's adds.
            DropColumn("dbo.Tbl_Enquiries", "Margin");
            DropColumn("dbo.Tbl_Enquiries", "VendorPrice");
            DropColumn("dbo.Tbl_Enquiries", "VendorId");
        }
    }
}
