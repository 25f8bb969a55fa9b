/*
 * Carries one ProductExcelModel and a list of them. The constructor creates both, so a new
 * instance starts with an empty list instead of null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class MultipleProductViewModel
    {
        public MultipleProductViewModel()
        {
            VendorModelExcels = new ProductExcelModel();
            VendorExcelModelList = new List<ProductExcelModel>();
        }

        public Models.ProductExcelModel VendorModelExcels { get; set; }
        public List<Models.ProductExcelModel> VendorExcelModelList { get; set; }
    }
}
