/*
 * Renames the DelExecutive column to DelvExecutive by adding the new column, copying each row's
 * value across with raw SQL, and then dropping the old column.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableInvStocks : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_InvStocks", "DelvExecutive", c => c.String(nullable: false, maxLength: 255));
            // The copy must run before the drop, or every stored value would be lost.
            Sql("UPDATE dbo.Tbl_InvStocks SET DelvExecutive = DelExecutive");
            DropColumn("dbo.Tbl_InvStocks", "DelExecutive");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Tbl_InvStocks", "DelExecutive", c => c.String(nullable: false, maxLength: 255));
            DropColumn("dbo.Tbl_InvStocks", "DelvExecutive");
        }
    }
}
