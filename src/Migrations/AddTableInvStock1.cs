/*
 * Adds two required text columns, Warehouse and DelExecutive, of up to 255 characters each to the
 * inventory stock table.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableInvStock1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_InvStocks", "Warehouse", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_InvStocks", "DelExecutive", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            // Down drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.Tbl_InvStocks", "DelExecutive");
            DropColumn("dbo.Tbl_InvStocks", "Warehouse");
        }
    }
}
