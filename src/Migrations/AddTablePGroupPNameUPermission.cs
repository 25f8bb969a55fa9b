/*
 * An Entity Framework 6 migration that adds three tables for page groups, page names and user
 * permissions, and removes them again on rollback. Up creates each table with a required string
 * primary key of up to 128 characters. Down drops the same tables in reverse order. This migration
 * declares no foreign keys or indexes between the tables.
 */
namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTablePGroupPNameUPermission : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration; the three CreateTable
        /// calls are independent because none references another table.
        /// </summary>
        public override void Up()
        {
            // ModifiedDate is required while ModifiedBy is optional, so every row needs a modified
            // date even before it is changed.
            CreateTable(
                "dbo.Tbl_PageGroups",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        GroupId = c.Int(nullable: false),
                        GroupName = c.String(nullable: false, maxLength: 255),
                        AddedBy = c.String(nullable: false, maxLength: 255),
                        AddedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                        ModifiedDate = c.DateTime(nullable: false),
                        State = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // GroupId matches a page group only by equal value; no constraint ties it to
            // Tbl_PageGroups.
            CreateTable(
                "dbo.Tbl_PageNames",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        GroupId = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 255),
                        URL = c.String(maxLength: 255),
                        AddedBy = c.String(nullable: false, maxLength: 255),
                        AddedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                        ModifiedDate = c.DateTime(nullable: false),
                        State = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
            // Unlike the other two tables this one has no AddedBy column, and both EmpKey and
            // GroupName are required.
            CreateTable(
                "dbo.Tbl_UserPermissions",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        EmpKey = c.String(nullable: false, maxLength: 255),
                        GroupName = c.String(nullable: false, maxLength: 255),
                        IndividualPermissions = c.Boolean(nullable: false),
                        AddedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 255),
                        ModifiedDate = c.DateTime(nullable: false),
                        State = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Runs on rollback, and dropping a table also deletes its rows.
        /// </summary>
        public override void Down()
        {
            // Tables are dropped in the reverse order of their creation.
            DropTable("dbo.Tbl_UserPermissions");
            DropTable("dbo.Tbl_PageNames");
            DropTable("dbo.Tbl_PageGroups");
        }
    }
}
