/*
 * Entity Framework 6 code-based migration that widens fifteen string columns across three vendor
 * tables from 255 to 4000 characters, and shrinks them back on rollback. Up runs when the database
 * is migrated forward past this migration, and Down runs when it is migrated back to an earlier
 * one. The migration Id and stored model snapshot come from the other half of this partial class.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableVendorALL : DbMigration
    {
        /// <summary>
        /// Nine contact address columns, one credit column and five info columns are widened, so
        /// longer text fits. With SQL Server's nvarchar, 4000 is the largest fixed length.
        /// </summary>
        public override void Up()
        {
            AlterColumn("dbo.Tbl_VendorContacts", "PickAddrLin1", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "PickAddrLin2", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "PickLandmark", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "BilAddrLin1", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "BilAddrLin2", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "BilLandmark", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "RetAddrLin1", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "RetAddrLin2", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorContacts", "RetLandmark", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorCredits", "SpecialTerms", c => c.String(maxLength: 4000));
            // AlterColumn replaces the whole column definition, so nullable: false has to be
            // restated here. Without it, CompanyName would become nullable.
            AlterColumn("dbo.Tbl_VendorInfos", "CompanyName", c => c.String(nullable: false, maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorInfos", "PaymentTerms", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorInfos", "PackagingTerms", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorInfos", "InvoicingTerms", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_VendorInfos", "SellerPanelUsage", c => c.String(maxLength: 4000));
        }
        
        /// <summary>
        /// Each column gets its 255 limit back, in the reverse of Up's order. Rows already holding
        /// more than 255 characters can make the narrowing fail.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Tbl_VendorInfos", "SellerPanelUsage", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorInfos", "InvoicingTerms", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorInfos", "PackagingTerms", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorInfos", "PaymentTerms", c => c.String(maxLength: 255));
            // The not-null rule is restated for the same reason as in Up.
            AlterColumn("dbo.Tbl_VendorInfos", "CompanyName", c => c.String(nullable: false, maxLength: 255));
            AlterColumn("dbo.Tbl_VendorCredits", "SpecialTerms", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "RetLandmark", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "RetAddrLin2", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "RetAddrLin1", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "BilLandmark", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "BilAddrLin2", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "BilAddrLin1", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "PickLandmark", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "PickAddrLin2", c => c.String(maxLength: 255));
            AlterColumn("dbo.Tbl_VendorContacts", "PickAddrLin1", c => c.String(maxLength: 255));
        }
    }
}
