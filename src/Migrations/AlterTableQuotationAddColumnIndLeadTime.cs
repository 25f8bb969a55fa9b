namespace Vendor_Zenrino.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AlterTableQuotationAddColumnIndLeadTime : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTableQuotationAddColumnIndLeadTime));
        
        string IMigrationMetadata.Id
        {
            get { return "202205240659229_AlterTableQuotationAddColumnIndLeadTime"; }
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
            AddColumn("dbo.Tbl_Quotations", "IndLeadTime", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Tbl_Quotations", "IndLeadTime");
        }
    }
}
