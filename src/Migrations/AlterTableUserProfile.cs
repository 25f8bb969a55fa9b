/*
 * Adds a nullable EmpType column to user profiles, limited to 255 characters.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableUserProfile : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_UserProfiles", "EmpType", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // Rolling back drops the column and every EmpType value stored in it.
            DropColumn("dbo.Tbl_UserProfiles", "EmpType");
        }
    }
}
