/*
 * Widens SpcRemark in Tbl_PurOrds from 255 to 1000 characters. Down narrows it back.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTablePurOrd : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Tbl_PurOrds", "SpcRemark", c => c.String(maxLength: 1000));
        }
        
        public override void Down()
        {
            // Rollback fails while any stored remark is longer than 255 characters, such as a
            // 300-character one.
            AlterColumn("dbo.Tbl_PurOrds", "SpcRemark", c => c.String(maxLength: 255));
        }
    }
}
