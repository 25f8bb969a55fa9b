/*
 * Adds an optional AssignUser string column of at most 255 characters to dbo.Tbl_Customers, and
 * removes it on revert.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableCustome : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Customers", "AssignUser", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Customers", "AssignUser");
        }
    }
}
