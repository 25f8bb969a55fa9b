/*
 * Adds required title columns of up to 255 characters, GTitle on Tbl_PageGroups and PTitle on
 * Tbl_PageNames, and downgrade drops both.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePageGroupPageName : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PageGroups", "GTitle", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_PageNames", "PTitle", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            // The drops mirror the adds in reverse order.
            DropColumn("dbo.Tbl_PageNames", "PTitle");
            DropColumn("dbo.Tbl_PageGroups", "GTitle");
        }
    }
}
