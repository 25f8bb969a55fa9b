/*
 * Adds a date-time column POADate to Tbl_PurOrds with no nullable: false, so rows may hold null.
 * Downgrade drops it.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePurordAddColumnPOADate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PurOrds", "POADate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PurOrds", "POADate");
        }
    }
}
