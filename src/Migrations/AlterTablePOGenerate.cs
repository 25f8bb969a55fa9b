/*
 * Adds a required FreightPNFGST number column to the purchase-order generation table, and removes
 * it again on rollback.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePOGenerate : DbMigration
    {
        public override void Up()
        {
            // The column is not nullable, so every row must hold a value.
            AddColumn("dbo.Tbl_POGenerates", "FreightPNFGST", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_POGenerates", "FreightPNFGST");
        }
    }
}
