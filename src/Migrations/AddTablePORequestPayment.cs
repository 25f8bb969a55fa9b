/*
 * Up creates Tbl_PORequestPayments with a string primary key Id of at most 128 characters, then
 * replaces the PaymentType column of Tbl_POPayments with a required PaymentMode column. Down
 * undoes these steps in reverse order, so the new table is dropped last.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTablePORequestPayment : DbMigration
    {
        public override void Up()
        {
            // Amounts mix types: AmountPaidSoFar and TotalAmount are int, RequestAmount and the
            // remaining amount are double, and TDSAmount is text. Only PaymentType,
            // ApproveORDebitBy and TDSAmount may be null.
            CreateTable(
                "dbo.Tbl_PORequestPayments",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        CompanyId = c.String(nullable: false, maxLength: 255),
                        VendorId = c.String(nullable: false, maxLength: 255),
                        AmountPaidSoFar = c.Int(nullable: false),
                        Project = c.String(nullable: false, maxLength: 255),
                        PONumber = c.String(nullable: false, maxLength: 255),
                        TotalAmount = c.Int(nullable: false),
                        RequestAmount = c.Double(nullable: false),
                        RemainingAmountafterRequestpayment = c.Double(nullable: false),
                        PaymentType = c.String(maxLength: 255),
                        RequestDate = c.DateTime(nullable: false),
                        ApproveORDebitBy = c.String(maxLength: 255),
                        DateofApprove = c.DateTime(nullable: false),
                        TDSAmount = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // PaymentType values are not copied into PaymentMode, so Up discards them.
            AddColumn("dbo.Tbl_POPayments", "PaymentMode", c => c.String(nullable: false, maxLength: 255));
            DropColumn("dbo.Tbl_POPayments", "PaymentType");
        }
        
        public override void Down()
        {
            // PaymentType comes back as a required column, but its earlier values are not
            // restored.
            AddColumn("dbo.Tbl_POPayments", "PaymentType", c => c.String(nullable: false, maxLength: 255));
            DropColumn("dbo.Tbl_POPayments", "PaymentMode");
            DropTable("dbo.Tbl_PORequestPayments");
        }
    }
}
