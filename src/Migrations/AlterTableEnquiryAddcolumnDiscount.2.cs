/*
 * Adds a non-nullable double Discount column to dbo.Tbl_Enquiries, and Down drops it along with
 * any values it holds.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnquiryAddcolumnDiscount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "Discount", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "Discount");
        }
    }
}
