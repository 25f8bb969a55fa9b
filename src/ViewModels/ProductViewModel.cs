/*
 * Combines one ProductModel, a list of products, and three KeysValuesModel lists keyed by
 * category, brand and unit of measure. The constructor creates all five, so every list starts
 * empty, not null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class ProductViewModel
    {
        public ProductViewModel()
        {
            ProductModels = new ProductModel();

            ProductModelList = new List<ProductModel>();
            // These three lists share the KeysValuesModel type, so each must be filled separately
            // by the caller.
            CategoryModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            UomModelList = new List<KeysValuesModel>();
        }

        public Models.ProductModel ProductModels { get; set; }
        public List<Models.ProductModel> ProductModelList { get; set; }

        public List<Models.KeysValuesModel> CategoryModelList { get; set; }
        public List<Models.KeysValuesModel> BrandModelList { get; set; }
        public List<Models.KeysValuesModel> UomModelList { get; set; }
    }
}
