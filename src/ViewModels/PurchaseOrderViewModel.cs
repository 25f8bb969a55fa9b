/*
 * Gathers purchase-order data for one view: a single PurOrdModel, lists of PurOrdModel and PurOrd
 * items, KeysValuesModel lists for customers, addresses, product attributes and users, a
 * ProductModel list, and an ImportPurchaseOrderModel with its list. The constructor creates every
 * property, so nothing starts null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    public class PurchaseOrderViewModel
    {
        public PurchaseOrderViewModel()
        {
            PurOrdModels = new PurOrdModel();

            PurOrdModelList = new List<PurOrdModel>();
            // PurOrdList holds PurOrd objects, a different type from the PurOrdModel items in
            // PurOrdModelList, so the two lists are filled and read independently.
            PurOrdList = new List<PurOrd>();

            // The customer, billing-address and shipping-address lists are separate instances, so
            // filling one leaves the others empty.
            CustomerModelList = new List<KeysValuesModel>();
            CustomerBilAddModelList = new List<KeysValuesModel>();
            CustomerShipAddModelList = new List<KeysValuesModel>();

            // Product category, brand, SKU and unit lists share the KeysValuesModel type but are
            // distinct instances.
            ProductCategoryModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            SKUModelList = new List<KeysValuesModel>();
            UnitModelList = new List<KeysValuesModel>();

            UserModelList = new List<KeysValuesModel>();
            ProductModelList = new List<ProductModel>();

            // The import model and its list are created here too, so import-related code finds
            // them non-null on a new instance.
            ImportPurchaseOrderModels = new ImportPurchaseOrderModel();
            ImportPurchaseOrderModelList = new List<ImportPurchaseOrderModel>();
        }

        public Models.PurOrdModel PurOrdModels { get; set; }
        public List<Models.PurOrdModel> PurOrdModelList { get; set; }
        public List<Models.PurOrd> PurOrdList { get; set; }

        public List<Models.KeysValuesModel> CustomerModelList { get; set; }
        public List<Models.KeysValuesModel> CustomerBilAddModelList { get; set; }
        public List<Models.KeysValuesModel> CustomerShipAddModelList { get; set; }

        public List<Models.KeysValuesModel> ProductCategoryModelList { get; set; }
        public List<Models.KeysValuesModel> BrandModelList { get; set; }
        public List<Models.KeysValuesModel> SKUModelList { get; set; }
        public List<Models.KeysValuesModel> UnitModelList { get; set; }

        public List<Models.KeysValuesModel> UserModelList { get; set; }
        public List<Models.ProductModel> ProductModelList { get; set; }

        public Models.ImportPurchaseOrderModel ImportPurchaseOrderModels { get; set; }
        public List<Models.ImportPurchaseOrderModel> ImportPurchaseOrderModelList { get; set; }
    }
}
