/*
 * Extends dbo.Tbl_ImportSources with four columns when applied and removes them when rolled back,
 * so Up and Down must stay mirror images of each other.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableImportSourced : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_ImportSources", "ModelNo", c => c.String(maxLength: 255));
            // Brand and Quantity are created non-nullable, so rows already in the table need a
            // value on upgrade; ModelNo and SourceExcel accept nulls.
            AddColumn("dbo.Tbl_ImportSources", "Brand", c => c.String(nullable: false, maxLength: 255));
            AddColumn("dbo.Tbl_ImportSources", "Quantity", c => c.Double(nullable: false));
            AddColumn("dbo.Tbl_ImportSources", "SourceExcel", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_ImportSources", "SourceExcel");
            DropColumn("dbo.Tbl_ImportSources", "Quantity");
            DropColumn("dbo.Tbl_ImportSources", "Brand");
            DropColumn("dbo.Tbl_ImportSources", "ModelNo");
        }
    }
}
