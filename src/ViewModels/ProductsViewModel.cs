/*
 * Carries product data in two shapes, ProductModel and ProductExcelModel, each as a single item
 * and as a list, plus KeysValuesModel lists for category, brand and vendor. The constructor
 * creates all seven properties.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class ProductsViewModel
    {
        public ProductsViewModel()
        {
            ProductModels = new ProductModel();

            ProductModelList = new List<ProductModel>();
            // The Excel-shaped item and list sit alongside the ProductModel pair, and nothing here
            // keeps the two in sync.
            ProductExcelModels = new ProductExcelModel();
            ProductExcelModelList = new List<ProductExcelModel>();

            // These lists start empty and must be filled by the caller.
            CategoryModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            VendorModelList = new List<KeysValuesModel>();
        }

        public Models.ProductExcelModel ProductExcelModels { get; set; }
        public List<Models.ProductExcelModel> ProductExcelModelList { get; set; }
        public Models.ProductModel ProductModels { get; set; }
        public List<Models.ProductModel> ProductModelList { get; set; }

        public List<Models.KeysValuesModel> CategoryModelList { get; set; }
        public List<Models.KeysValuesModel> BrandModelList { get; set; }
        public List<Models.KeysValuesModel> VendorModelList { get; set; }
    }
}
