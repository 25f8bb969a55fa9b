/*
 * Adds a ListPrice column to dbo.Tbl_Enquiries and removes it on downgrade.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableAddListPrice : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_Enquiries", "ListPrice", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Downgrading drops the column along with its stored prices.
            DropColumn("dbo.Tbl_Enquiries", "ListPrice");
        }
    }
}
