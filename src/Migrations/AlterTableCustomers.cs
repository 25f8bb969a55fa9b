/*
 * Adds a required Turnover column to dbo.Tbl_Customers, stored as a string of at most 255
 * characters, and drops it on revert.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableCustomers : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Customers", "Turnover", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Customers", "Turnover");
        }
    }
}
