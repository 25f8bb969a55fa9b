/*
 * Adds a non-nullable double QuotePrice column to dbo.Tbl_Enquiries when applied, and drops it
 * with its stored values when rolled back.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnquirys : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "QuotePrice", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "QuotePrice");
        }
    }
}
