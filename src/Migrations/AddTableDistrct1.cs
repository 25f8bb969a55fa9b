/*
 * Creates the dbo.Tbl_Districts table when applied and drops it when reverted, so the two steps
 * undo each other.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableDistrct1 : DbMigration
    {
        public override void Up()
        {
            // Id is the primary key, a required string of at most 128 characters; Status,
            // Created_By and Updated_By are the only nullable columns.
            CreateTable(
                "dbo.Tbl_Districts",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        StateId = c.String(nullable: false, maxLength: 255),
                        Name = c.String(nullable: false, maxLength: 255),
                        Status = c.String(maxLength: 255),
                        Created_At = c.DateTime(nullable: false),
                        Created_By = c.String(maxLength: 255),
                        Updated_At = c.DateTime(nullable: false),
                        Updated_By = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Removes the table along with all rows stored in it.
            DropTable("dbo.Tbl_Districts");
        }
    }
}
