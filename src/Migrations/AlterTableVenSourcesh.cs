/*
 * Adds a required integer Ranking column to the vendor-source table and drops it on rollback.
 */
namespace Vendor_Zenrino.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AlterTableVenSourcesh : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so existing rows must receive a value.
            AddColumn("dbo.Tbl_VenSources", "Ranking", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_VenSources", "Ranking");
        }
    }
}
