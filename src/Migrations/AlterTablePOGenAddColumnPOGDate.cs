/*
 * Adds a required date-time column POGDate to Tbl_POGenerates on upgrade, and drops it with its
 * data on downgrade.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPOGDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_POGenerates", "POGDate", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_POGenerates", "POGDate");
        }
    }
}
