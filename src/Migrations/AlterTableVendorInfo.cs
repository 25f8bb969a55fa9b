/*
 * Widens WebsiteURL in Tbl_VendorInfos from 15 to 255 characters. Down narrows it back.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableVendorInfo : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Tbl_VendorInfos", "WebsiteURL", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // Rollback fails while any stored URL is longer than 15 characters, such as a
            // 20-character address.
            AlterColumn("dbo.Tbl_VendorInfos", "WebsiteURL", c => c.String(maxLength: 15));
        }
    }
}
