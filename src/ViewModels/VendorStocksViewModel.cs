/*
 * Holds one VendorStockModel, a list of stock records, and KeysValuesModel lists for category,
 * brand and vendor. The constructor creates all five properties, so every list starts empty.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class VendorStocksViewModel
    {
        public VendorStocksViewModel()
        {
            VendorStockModels = new VendorStockModel();

            VendorStockModelList = new List<VendorStockModel>();

            // These three lists share the KeysValuesModel type but are separate instances, each
            // filled on its own.
            CategoryModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            VendorModelList = new List<KeysValuesModel>();
        }

        public Models.VendorStockModel VendorStockModels { get; set; }
        public List<Models.VendorStockModel> VendorStockModelList { get; set; }

        public List<Models.KeysValuesModel> CategoryModelList { get; set; }
        public List<Models.KeysValuesModel> BrandModelList { get; set; }
        public List<Models.KeysValuesModel> VendorModelList { get; set; }
    }
}
