/*
 * Up adds an optional Remark column to Tbl_PORequestPayments, and Down drops it along with any
 * stored remarks.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddcolumnRemarksPORequestPayment : DbMigration
    {
        public override void Up()
        {
            // Without a maxLength, SQL Server stores it as nvarchar(max).
            AddColumn("dbo.Tbl_PORequestPayments", "Remark", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PORequestPayments", "Remark");
        }
    }
}
