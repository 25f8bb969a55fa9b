/*
 * Relaxes dbo.Tbl_ImportSources.Vendor1 to accept nulls while keeping its 255-character limit;
 * Down restores the not-null rule.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableImportSource : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Tbl_ImportSources", "Vendor1", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // Rolling back fails while any row holds a null Vendor1.
            AlterColumn("dbo.Tbl_ImportSources", "Vendor1", c => c.String(nullable: false, maxLength: 255));
        }
    }
}
