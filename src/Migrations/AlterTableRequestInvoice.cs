/*
 * Adds an optional InvUpload text column of up to 255 characters to the request-invoice table.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableRequestInvoice : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_RequestInvoices", "InvUpload", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // Rolling back discards any InvUpload values already stored.
            DropColumn("dbo.Tbl_RequestInvoices", "InvUpload");
        }
    }
}
