/*
 * Adds an optional Status text column of up to 255 characters to Tbl_UserProfiles, and downgrade
 * drops it.
 */
using System.Data.Entity.Migrations;
namespace Vendor_Zenrino.Migrations
{
    public partial class AltertableIDK : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Tbl_UserProfiles", "Status", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_UserProfiles", "Status");
        }
    }
}
