namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddTablePODispatch : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddTablePODispatch));
        
        string IMigrationMetadata.Id
        {
            get { return "202107031221451_AddTablePODispatch"; }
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
                "dbo.Tbl_PODispatchDetails",
                c => new
                    {
                        Id = c.String(nullable: false, maxLength: 128),
                        PONo = c.String(nullable: false, maxLength: 255),
                        MillCode = c.String(maxLength: 255),
                        PreFix = c.String(nullable: false, maxLength: 255),
                        PreFixNo = c.String(nullable: false, maxLength: 255),
                        LeadTime = c.Double(nullable: false),
                        Item = c.String(maxLength: 4000),
                        InvoiceQty = c.Double(nullable: false),
                        UnitOfMeasure = c.String(maxLength: 255),
                        AlrAwbNo = c.String(maxLength: 255),
                        BilTDate = c.DateTime(nullable: false),
                        BilTNo = c.String(maxLength: 255),
                        CurrentStatusDisReg = c.DateTime(nullable: false),
                        SupGstNo = c.String(maxLength: 255),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Tbl_PODispatchDetails");
        }
    }
}
