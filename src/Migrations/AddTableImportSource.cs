/*
 * Defines an Entity Framework code-first migration that creates the dbo.Tbl_ImportSources table
 * and removes it again. Up builds the table with Id as the primary key, a required string of at
 * most 128 characters. Down drops the table, reversing Up. The partial class is paired with
 * metadata that supplies the migration Id and the target model.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableImportSource : DbMigration
    {
        /// <summary>
        /// Every column is non-nullable except Uom, ModifiedBy and TransactionDetailId, so each
        /// insert must supply the others, including ModifiedDateTime even before any modification.
        /// </summary>
        public override void Up()
        {
            // Quantities and conversion factors are double columns, while PODate is a string
            // column whose format is set by whatever writes it.
            CreateTable(
                "dbo.Tbl_ImportSources",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Batch = c.String(nullable: false, maxLength: 255),
                        PONo = c.String(nullable: false, maxLength: 255),
                        PODate = c.String(nullable: false, maxLength: 255),
                        POItem = c.String(nullable: false, maxLength: 255),
                        ReceivingQty = c.Double(nullable: false),
                        Quantity = c.Double(nullable: false),
                        LotNumber = c.String(nullable: false, maxLength: 255),
                        BaseQty = c.Double(nullable: false),
                        UsingQty = c.Double(nullable: false),
                        UsageCategory = c.String(nullable: false, maxLength: 255),
                        Uom = c.String(maxLength: 255),
                        BaseUom = c.Double(nullable: false),
                        ConvertionNumerator = c.Double(nullable: false),
                        ConvertionDenominator = c.Double(nullable: false),
                        ConfirmedBy = c.String(nullable: false, maxLength: 255),
                        ExpireDateTime = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 255),
                        CreatedDateTime = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                        ModifiedDateTime = c.DateTime(nullable: false),
                        TransactionDetailId = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Dropping the table deletes all its rows, so running Up again starts with an empty
            // table.
            DropTable("dbo.Tbl_ImportSources");
        }
    }
}
