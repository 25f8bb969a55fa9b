/*
 * Creates the Tbl_PONotApprovedRemarks table, keyed by a string Id, and its Down removes the table
 * completely.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTablePONotApprovedRemarks : DbMigration
    {
        public override void Up()
        {
            // Id, the primary key, is limited to 128 characters. Remark has no length limit. Both
            // dates and the PO_Remark flag are required, while CreatedBy and UpdatedBy may be
            // null.
            CreateTable(
                "dbo.Tbl_PONotApprovedRemarks",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        PONotApprovedId = c.String(nullable: false, maxLength: 255),
                        Remark = c.String(nullable: false),
                        PO_Remark = c.Boolean(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 255),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards every remark stored in it.
            DropTable("dbo.Tbl_PONotApprovedRemarks");
        }
    }
}
