/*
 * Migrations run in Id order, so this re-adds PADate to Tbl_POGenerates as a required date-time
 * column, and downgrade drops it.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPADateSSJ : DbMigration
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
