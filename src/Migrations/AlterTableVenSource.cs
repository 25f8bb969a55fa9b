/*
 * Creates the vendor-source table in one step and drops it on rollback. Later migrations in this
 * folder change its VSNo column and add Ranking, so they need this one to run first.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableVenSource : DbMigration
    {
        public override void Up()
        {
            // Id is a string key of at most 128 characters with no identity setting, so each
            // insert must supply its own key. Both phone numbers are stored as required doubles.
            // Both timestamps are required, but the fields recording who created or changed a row
            // may be null.
            CreateTable(
                "dbo.Tbl_VenSources",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        CompanyName = c.String(nullable: false, maxLength: 255),
                        ContactPerson = c.String(nullable: false, maxLength: 255),
                        MobileNo = c.Double(nullable: false),
                        WhatsAppNo = c.Double(nullable: false),
                        Address = c.String(maxLength: 255),
                        ProvidesAppBUs = c.String(maxLength: 255),
                        ProvidesProducts = c.String(maxLength: 255),
                        ProvidesServices = c.String(maxLength: 255),
                        ZipCode = c.String(maxLength: 255),
                        City = c.String(maxLength: 255),
                        State = c.String(maxLength: 255),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                        VSNo = c.String(nullable: false, maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // This discards every stored vendor-source row.
            DropTable("dbo.Tbl_VenSources");
        }
    }
}
