/*
 * Lets VSNo on the vendor-source table hold null, and makes it required again on rollback.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableVenSources : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Tbl_VenSources", "VSNo", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // The rollback fails if any row holds a null VSNo at that point.
            AlterColumn("dbo.Tbl_VenSources", "VSNo", c => c.String(nullable: false, maxLength: 255));
        }
    }
}
