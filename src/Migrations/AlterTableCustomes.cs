/*
 * Adds a required CountryId column to dbo.Tbl_Customers as a string of at most 255 characters;
 * Down removes it again.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableCustomes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Customers", "CountryId", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Customers", "CountryId");
        }
    }
}
