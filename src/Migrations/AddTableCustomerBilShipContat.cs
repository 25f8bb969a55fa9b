/*
 * Defines an Entity Framework 6 code-based migration that adds three customer tables, for billing
 * addresses, shipping addresses and contact details, and removes them again on rollback. The
 * migrations framework calls Up when the database moves forward past this migration, and Down when
 * it moves back before it. Each table is keyed by a required string Id of up to 128 characters and
 * carries a required integer WorkOrders_Id column. No foreign key or index is declared, so the
 * tables are not linked to each other or to any work order table. All three share the same audit
 * columns: Add, AddedOn, Mod, ModifiedOn and Status.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTableCustomerBilShipContat : DbMigration
    {
        /// <summary>
        /// Each CreateTable call only queues an operation, and the framework turns the queue into
        /// SQL after Up returns. Columns marked nullable: false become NOT NULL, and the other
        /// string columns accept null.
        /// </summary>
        public override void Up()
        {
            // On the billing table, GSTNo, Gstpath, Country and City are required, State is
            // optional, and Notes allows 4000 characters instead of 255. AddedOn and ModifiedOn
            // are non-nullable, so every insert must supply both dates.
            CreateTable(
                "dbo.Tbl_CustomerBillingAddress",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        WorkOrders_Id = c.Int(nullable: false),
                        CompanyName = c.String(nullable: false, maxLength: 255),
                        Address = c.String(nullable: false, maxLength: 255),
                        GSTNo = c.String(nullable: false, maxLength: 255),
                        Gstpath = c.String(nullable: false, maxLength: 255),
                        Country = c.String(nullable: false, maxLength: 255),
                        City = c.String(nullable: false, maxLength: 255),
                        State = c.String(maxLength: 255),
                        Notes = c.String(maxLength: 4000),
                        Add = c.String(maxLength: 255),
                        AddedOn = c.DateTime(nullable: false),
                        Mod = c.String(maxLength: 255),
                        ModifiedOn = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // On the contact table, CompanyName and Designation are required, while ContactName,
            // ContactNumber and Email may be null.
            CreateTable(
                "dbo.Tbl_CustomerContactDetails",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        WorkOrders_Id = c.Int(nullable: false),
                        CompanyName = c.String(nullable: false, maxLength: 255),
                        ContactName = c.String(maxLength: 255),
                        Designation = c.String(nullable: false, maxLength: 255),
                        ContactNumber = c.String(maxLength: 255),
                        Email = c.String(maxLength: 255),
                        Add = c.String(maxLength: 255),
                        AddedOn = c.DateTime(nullable: false),
                        Mod = c.String(maxLength: 255),
                        ModifiedOn = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // The shipping table has the same columns as billing except Gstpath and State.
            CreateTable(
                "dbo.Tbl_CustomerShippingAddress",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        WorkOrders_Id = c.Int(nullable: false),
                        CompanyName = c.String(nullable: false, maxLength: 255),
                        Address = c.String(nullable: false, maxLength: 255),
                        GSTNo = c.String(nullable: false, maxLength: 255),
                        Country = c.String(nullable: false, maxLength: 255),
                        City = c.String(nullable: false, maxLength: 255),
                        Notes = c.String(maxLength: 4000),
                        Add = c.String(maxLength: 255),
                        AddedOn = c.DateTime(nullable: false),
                        Mod = c.String(maxLength: 255),
                        ModifiedOn = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Drops the tables in the reverse of the order Up created them. Dropping a table also
        /// deletes every row it holds.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.Tbl_CustomerShippingAddress");
            DropTable("dbo.Tbl_CustomerContactDetails");
            DropTable("dbo.Tbl_CustomerBillingAddress");
        }
    }
}
