namespace Vendor_Zenrino.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AlterTablePurchaseOrderAddColumnBIllSHpAdd : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AlterTablePurchaseOrderAddColumnBIllSHpAdd));
        
        string IMigrationMetadata.Id
        {
            get { return "202105061237299_AlterTablePurchaseOrderAddColumnBIllSHpAdd"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
