/*
 * Adds two required floating-point columns, PNFAmount and FreightAmount, to Tbl_POGenerates on
 * upgrade, and removes both on downgrade.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPNFFreight : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_POGenerates", "PNFAmount", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_POGenerates", "FreightAmount", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // The drops mirror the adds in reverse order.
            DropColumn("dbo.Tbl_POGenerates", "FreightAmount");
            DropColumn("dbo.Tbl_POGenerates", "PNFAmount");
        }
    }
}
