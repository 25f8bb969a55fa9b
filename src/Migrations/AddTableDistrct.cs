/*
 * Registers a migration whose Up and Down methods are both empty, so no schema changes.
 */
namespace Vendor_Zenrino.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddTableDistrct : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
