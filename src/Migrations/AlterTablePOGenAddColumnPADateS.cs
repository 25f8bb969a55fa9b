/*
 * Empty Up and Down bodies mean this migration changes no schema when applied or reverted.
 */
using System.Data.Entity.Migrations;

namespace Vendor_Zenrino.Migrations
{
    public partial class AlterTablePOGenAddColumnPADateS : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
