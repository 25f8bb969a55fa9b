/*
 * Replaces the ValidityOfEnq column on dbo.Tbl_Quotations with ValidityOfQuot, adding one and
 * dropping the other in each direction, so stored values are not carried over.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableQuotationValidityofQuot : DbMigration
    {
        public override void Up()
        {
            // Both columns are nullable strings of up to 255 characters.
            AddColumn("dbo.Tbl_Quotations", "ValidityOfQuot", c => c.String(maxLength: 255));
            DropColumn("dbo.Tbl_Quotations", "ValidityOfEnq");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Tbl_Quotations", "ValidityOfEnq", c => c.String(maxLength: 255));
            DropColumn("dbo.Tbl_Quotations", "ValidityOfQuot");
        }
    }
}
