/*
 * Creates the request-invoice table when migrating forward and drops it when rolling back, with
 * Entity Framework choosing Up or Down by this migration's Id.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableRequestInvoice : DbMigration
    {
        public override void Up()
        {
            // Id is a string key of up to 128 characters with no generation rule, so each insert
            // must supply its own value; columns without nullable false accept NULL, and Date is
            // kept as text.
            CreateTable(
                "dbo.Tbl_RequestInvoices",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Date = c.String(nullable: false, maxLength: 255),
                        PONo = c.String(maxLength: 255),
                        VendorId = c.String(nullable: false, maxLength: 255),
                        VendorName = c.String(nullable: false, maxLength: 255),
                        Amount = c.Double(nullable: false),
                        InvDetail = c.String(maxLength: 4000),
                        Approver = c.String(maxLength: 255),
                        Status = c.String(maxLength: 255),
                        DatetimeIni = c.DateTime(nullable: false),
                        UserIni = c.String(maxLength: 255),
                        DatetimeMod = c.DateTime(nullable: false),
                        UserMod = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Dropping the table deletes every stored request invoice; the later migration that
            // adds InvUpload to this table is rolled back before this one.
            DropTable("dbo.Tbl_RequestInvoices");
        }
    }
}
