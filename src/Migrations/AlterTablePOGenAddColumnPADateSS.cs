/*
 * Upgrade drops the PADate column and its data from Tbl_POGenerates, and downgrade re-adds it as a
 * required date-time column.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPADateSS : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Tbl_POGenerates", "PADate");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Tbl_POGenerates", "PADate", c => c.DateTime(nullable: false));
        }
    }
}
