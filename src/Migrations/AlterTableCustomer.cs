/*
 * Adds seven required columns to dbo.Tbl_Customers when applied and drops the same seven when
 * reverted.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableCustomer : DbMigration
    {
        public override void Up()
        {
            // CustomerId is a non-nullable int; the six string columns after it are also required
            // and capped at 255 characters.
            AddColumn("dbo.Tbl_Customers", "CustomerId", c => c.Int(nullable: false));
            AddColumn("dbo.Tbl_Customers", "Region", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_Customers", "State", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_Customers", "GroupName", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_Customers", "CompanyName", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_Customers", "IndNature", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_Customers", "CINNo", c => c.String(nullable: false, maxLength: 255));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them, so reverting removes
            // every added column and its stored values.
            DropColumn("dbo.Tbl_Customers", "CINNo");
            DropColumn("dbo.Tbl_Customers", "IndNature");
            DropColumn("dbo.Tbl_Customers", "CompanyName");
            DropColumn("dbo.Tbl_Customers", "GroupName");
            DropColumn("dbo.Tbl_Customers", "State");
            DropColumn("dbo.Tbl_Customers", "Region");
            DropColumn("dbo.Tbl_Customers", "CustomerId");
        }
    }
}
