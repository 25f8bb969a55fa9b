/*
 * Adds IndLeadTime to dbo.Tbl_POGenerates and VendorDiscount to dbo.Tbl_PurOrds in one migration;
 * Down drops both, so they are applied and rolled back together.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableAddColumnIndLeadTimePOGenerate : DbMigration
    {
        public override void Up()
        {
            // Stored as text of up to 255 characters, not as a number.
            AddColumn("dbo.Tbl_POGenerates", "IndLeadTime", c => c.String(maxLength: 255));
            AddColumn("dbo.Tbl_PurOrds", "VendorDiscount", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PurOrds", "VendorDiscount");
            DropColumn("dbo.Tbl_POGenerates", "IndLeadTime");
        }
    }
}
