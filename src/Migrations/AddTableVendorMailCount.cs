/*
 * Adds and removes the dbo.Tbl_VendorMailCounts table; the paired designer half supplies this
 * migration's Id.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableVendorMailCount : DbMigration
    {
        public override void Up()
        {
            // Id, a required string of at most 128 characters, is the primary key; DateSent and
            // DateOpened are non-nullable, so every row needs both dates.
            CreateTable(
                "dbo.Tbl_VendorMailCounts",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        MailType = c.String(nullable: false, maxLength: 255),
                        MessageID = c.String(maxLength: 255),
                        DateSent = c.DateTime(nullable: false),
                        Subject = c.String(maxLength: 255),
                        DateOpened = c.DateTime(nullable: false),
                        DocLink = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards all stored mail rows.
            DropTable("dbo.Tbl_VendorMailCounts");
        }
    }
}
