/*
 * Moves POADate from Tbl_PurOrds to Tbl_POGenerates, where it becomes required. Values are not
 * carried across, since Up only adds and drops.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePurordAddColumnPOADates : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_POGenerates", "POADate", c => c.DateTime(nullable: false));
            DropColumn("dbo.Tbl_PurOrds", "POADate");
        }
        
        public override void Down()
        {
            // Re-creates the optional Tbl_PurOrds column.
            AddColumn("dbo.Tbl_PurOrds", "POADate", c => c.DateTime());
            DropColumn("dbo.Tbl_POGenerates", "POADate");
        }
    }
}
