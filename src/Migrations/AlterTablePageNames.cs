/*
 * Adds a required boolean column IsSubPage to Tbl_PageNames on upgrade and drops that column again
 * on downgrade.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePageNames : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PageNames", "IsSubPage", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PageNames", "IsSubPage");
        }
    }
}
