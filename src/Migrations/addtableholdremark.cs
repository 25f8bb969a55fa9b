namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class addtableholdremark : DbMigration, IMigrationMetadata
    {
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(addtableholdremark));
        
        string IMigrationMetadata.Id
        {
            get { return "202204070713216_addtableholdremark"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            CreateTable(
                "dbo.Tbl_EnquiryHoldRemarks",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        Remark = c.String(nullable: false, maxLength: 255),
                        CreatedBy = c.String(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        CreatedAt = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 255),
                        UpdatedAt = c.DateTime(nullable: false),
                        ChangeLog = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Tbl_EnquiryHoldRemarks");
        }
    }
}
