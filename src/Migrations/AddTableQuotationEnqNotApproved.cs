/*
 * Defines an Entity Framework 6 code-first migration that adds two independent tables, one for
 * remarks on enquiries that were not approved and one for quotations. The migrator calls Up to
 * apply it and Down to revert it, and it identifies the step by the Id and Target that the
 * metadata half of this partial class supplies. Neither table declares a foreign key or an index
 * beyond its primary key, so their EnquiryNo columns are not linked by any constraint.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableQuotationEnqNotApproved : DbMigration
    {
        /// <summary>
        /// Both tables use a required string Id of at most 128 characters as their primary key, so
        /// the application must supply each key value.
        /// </summary>
        public override void Up()
        {
            // Remarks has no maxLength, so on SQL Server it becomes nvarchar(max). CreatedDate and
            // ModifiedDate are non-nullable, so every insert needs both dates, even when the row
            // has never been modified.
            CreateTable(
                "dbo.Tbl_EnquiryNotApprovedRemarks",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        EnquiryNo = c.String(nullable: false, maxLength: 255),
                        Remarks = c.String(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // Every amount and tax column here is a non-nullable double, so a missing value must
            // be written as a number such as 0. ApprovedDate and AmendedDate are also
            // non-nullable, so rows need dates before any approval or amendment happens.
            // AmendRemarks and AdminRemarks allow up to 4000 characters, while most other strings
            // stop at 255.
            CreateTable(
                "dbo.Tbl_Quotations",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        QuotationNo = c.String(maxLength: 255),
                        QuotationRevNo = c.String(maxLength: 255),
                        EnquiryNo = c.String(nullable: false, maxLength: 255),
                        OpenForDays = c.Double(nullable: false),
                        Subtotal = c.Double(nullable: false),
                        QuotationSno = c.Int(nullable: false),
                        DisCountType = c.String(maxLength: 255),
                        DisCountAmt = c.Double(nullable: false),
                        Currency = c.String(maxLength: 255),
                        AfterDiscountTotal = c.Double(nullable: false),
                        Status = c.String(maxLength: 255),
                        ApprovedBy = c.String(maxLength: 255),
                        DeliveryLocation = c.String(maxLength: 255),
                        VendorName = c.String(maxLength: 255),
                        VendorAddress = c.String(maxLength: 255),
                        VendorCountry = c.String(maxLength: 255),
                        VendorState = c.String(maxLength: 255),
                        VendorCity = c.String(maxLength: 255),
                        VendorEmailId = c.String(maxLength: 255),
                        VendorGstNo = c.String(maxLength: 255),
                        VendorMobileNo = c.String(maxLength: 255),
                        VendorContactPerson = c.String(maxLength: 255),
                        FreightAmt = c.Double(nullable: false),
                        InsuranceAmt = c.Double(nullable: false),
                        FoodAndOtherAmt = c.Double(nullable: false),
                        OtherTotalAmt = c.Double(nullable: false),
                        SGst = c.Double(nullable: false),
                        Scgst = c.Double(nullable: false),
                        Igst = c.Double(nullable: false),
                        TotalTax = c.Double(nullable: false),
                        TotalQuoteValue = c.Double(nullable: false),
                        FreightCurrency = c.String(maxLength: 255),
                        InsuranceCurrency = c.String(maxLength: 255),
                        FoodAndOtherCurrency = c.String(maxLength: 255),
                        PaymentTerms = c.String(maxLength: 255),
                        DeliveryTerms = c.String(maxLength: 255),
                        Course = c.String(maxLength: 255),
                        QuotationType = c.String(maxLength: 255),
                        VendorCode = c.String(maxLength: 255),
                        CompanyRefID = c.String(maxLength: 255),
                        DeptRefID = c.String(maxLength: 255),
                        AmendRemarks = c.String(maxLength: 4000),
                        AdminRemarks = c.String(maxLength: 4000),
                        QuotationDate = c.DateTime(nullable: false),
                        EnquiryDate = c.DateTime(nullable: false),
                        ValidTillDate = c.DateTime(nullable: false),
                        EmpRegUserRef_id = c.String(maxLength: 255),
                        EnquiryCancelledRemarks = c.String(maxLength: 255),
                        ApprovedDate = c.DateTime(nullable: false),
                        AmendedBy = c.String(maxLength: 255),
                        AmendedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Down drops the tables in the reverse of the order Up created them. No foreign keys link
        /// them, so either order would succeed, and running Down deletes every row stored in both
        /// tables.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.Tbl_Quotations");
            DropTable("dbo.Tbl_EnquiryNotApprovedRemarks");
        }
    }
}
