/*
 * Adds an optional VSStatus text column to the enquiries table and removes it again on rollback.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableEnq : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing enquiry rows just get null.
            AddColumn("dbo.Tbl_Enquiries", "VSStatus", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Enquiries", "VSStatus");
        }
    }
}
