/*
 * Adds an optional LMRemarks column and widens Remarks to 4000 characters in dbo.Tbl_POGenerates;
 * Down restores the 255 limit and drops LMRemarks.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class altertablepogenaddoclumnlwremarks : DbMigration
    {
        public override void Up()
        {
            // LMRemarks is nullable, so every existing row starts with null in it.
            AddColumn("dbo.Tbl_POGenerates", "LMRemarks", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Tbl_POGenerates", "Remarks", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Tbl_POGenerates", "Remarks", c => c.String(maxLength: 255));
            DropColumn("dbo.Tbl_POGenerates", "LMRemarks");
        }
    }
}
