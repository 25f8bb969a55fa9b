/*
 * Adds a non-nullable double GST column to dbo.Tbl_Quotations, matching the one AlterTableEnquiry
 * adds to enquiries, and Down drops it.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableQuotation : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Quotations", "GST", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Quotations", "GST");
        }
    }
}
