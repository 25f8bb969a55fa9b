/*
 * Creates and drops the dbo.Tbl_EnquiryRegretRemarks table as an Entity Framework migration: Up
 * runs when the database moves forward past this step and Down when it is rolled back, while the
 * Designer partial supplies the migration id and target model.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableEnquiryRegretRemark : DbMigration
    {
        public override void Up()
        {
            // Id is a required string of at most 128 characters and the sole primary key; it has
            // no identity or default, so every insert must supply it, and Remark has no maxLength,
            // so it is an unbounded string column.
            CreateTable(
                "dbo.Tbl_EnquiryRegretRemarks",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        EnquiryId = c.String(nullable: false, maxLength: 255),
                        Remark = c.String(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Dropping the table deletes every stored remark with it.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.Tbl_EnquiryRegretRemarks");
        }
    }
}
