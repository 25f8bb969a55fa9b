/*
 * Combines a list of PurchaseOrdersModel rows with one InvStockModel, one PurOrdModel, one
 * RequestInvoiceModel and one UserProfileModel, plus KeysValuesModel lists of warehouses and user
 * profiles and three string filters. The constructor creates all seven object properties; Search,
 * StartDate and EndDate start null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class PurchaseOrdersViewModel
    {
        public PurchaseOrdersViewModel()
        {
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            InvStockModels = new InvStockModel();
            PurOrdModels = new PurOrdModel();
            RequestInvoiceModels = new RequestInvoiceModel();
            WarehouseModelList = new List<KeysValuesModel>();
            // UserProfileModelList holds KeysValuesModel entries, not UserProfileModel objects, so
            // its shape differs from the single UserProfileModels property below it.
            UserProfileModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
        }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public InvStockModel InvStockModels { get; set; }
        public PurOrdModel PurOrdModels { get; set; }
        public RequestInvoiceModel RequestInvoiceModels { get; set; }
        public List<KeysValuesModel> WarehouseModelList { get; set; }
        public List<KeysValuesModel> UserProfileModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
    }
}
