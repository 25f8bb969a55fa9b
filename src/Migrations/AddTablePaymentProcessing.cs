/*
 * Creates the payment table, keyed by a string Id, with its required columns in Up, and drops it
 * again in Down so that the migration can be rolled back.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTablePaymentProcessing : DbMigration
    {
        public override void Up()
        {
            // Id has no generated default, so each insert must supply its own key of up to 128
            // characters. Bill_Amt is an integer and holds whole amounts only, and Txn_Ref_No has
            // no length cap.
            CreateTable(
                "dbo.Tbl_PaymentProcessings",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Vendor_Id = c.String(nullable: false, maxLength: 255),
                        PO_No = c.String(nullable: false, maxLength: 255),
                        PO_Date = c.DateTime(nullable: false),
                        Bill_Amt = c.Int(nullable: false),
                        Payment_Mode = c.String(maxLength: 255),
                        Txn_Ref_No = c.String(),
                        Payment_Date = c.DateTime(nullable: false),
                        Remark = c.String(maxLength: 255),
                        Created_On = c.DateTime(nullable: false),
                        Updated_On = c.DateTime(nullable: false),
                        Created_By = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Removes every stored payment row along with the table.
            DropTable("dbo.Tbl_PaymentProcessings");
        }
    }
}
