/*
 * Holds one ProductBrandModel and a list of ProductBrandModel entries; the constructor creates
 * both, so the list starts empty rather than null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class ProductBrandViewModel
    {
        public ProductBrandViewModel()
        {
            ProductBrandModels = new ProductBrandModel();
            ProductBrandModelList = new List<ProductBrandModel>();
        }
        public ProductBrandModel ProductBrandModels { get; set; }
        public List<ProductBrandModel> ProductBrandModelList { get; set; }
    }
}
