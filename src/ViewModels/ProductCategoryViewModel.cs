/*
 * Holds one ProductCategoryModel and a list of them. The constructor fills both properties, so
 * code can use the list at once without a null check.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class ProductCategoryViewModel
    {
        public ProductCategoryViewModel()
        {
            ProductCategoryModels = new ProductCategoryModel();

            ProductCategoryModelList = new List<ProductCategoryModel>();
        }

        public Models.ProductCategoryModel ProductCategoryModels { get; set; }
        public List<Models.ProductCategoryModel> ProductCategoryModelList { get; set; }
    }
}
