/*
 * Adds a non-nullable double GST column to the dbo.Tbl_Enquiries table in Up, and Down removes it
 * again.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnquiry : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "GST", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "GST");
        }
    }
}
