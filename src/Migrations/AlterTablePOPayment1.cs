/*
 * Adds an optional ChequeNo text column to the purchase-order payment table, and removes it again
 * on rollback.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePOPayment1 : DbMigration
    {
        public override void Up()
        {
            // No maxLength is given, so the column has no set length limit.
            AddColumn("dbo.Tbl_POPayments", "ChequeNo", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_POPayments", "ChequeNo");
        }
    }
}
