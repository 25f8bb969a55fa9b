/*
 * Adds a required double ListPrice column to dbo.Tbl_PurOrds and drops it on rollback, which
 * discards any list prices stored there.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePurOrdAddColumnListPrice : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PurOrds", "ListPrice", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PurOrds", "ListPrice");
        }
    }
}
