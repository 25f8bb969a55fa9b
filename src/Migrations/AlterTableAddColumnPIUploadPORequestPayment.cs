/*
 * Up adds a nullable PIUpload text column of at most 255 characters to Tbl_PORequestPayments. Down
 * drops it, losing any stored values.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableAddColumnPIUploadPORequestPayment : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_PORequestPayments", "PIUpload", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_PORequestPayments", "PIUpload");
        }
    }
}
