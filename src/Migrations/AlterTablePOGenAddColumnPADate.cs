/*
 * Adds a required date-time column PADate to the Tbl_POGenerates table on upgrade and drops it
 * again on downgrade.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPADate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_POGenerates", "PADate", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_POGenerates", "PADate");
        }
    }
}
