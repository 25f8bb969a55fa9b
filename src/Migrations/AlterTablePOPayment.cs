/*
 * Renames the payment table created by AddTablePaymentProcessing, whose earlier Id timestamp
 * orders it first. Down restores the old name.
 */
namespace Vendor_Zenrino.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePOPayment : DbMigration
    {
        public override void Up()
        {
            RenameTable(name: "dbo.Tbl_PaymentProcessings", newName: "Tbl_POPayments");
        }
        
        public override void Down()
        {
            RenameTable(name: "dbo.Tbl_POPayments", newName: "Tbl_PaymentProcessings");
        }
    }
}
