/*
 * Holds one PurOrdModel, a PurchaseOrdersModel list, a KeysValuesModel list of warehouses and a
 * UserProfileModel, all created by the constructor, plus five string filters: search text, start
 * and end date, status and warehouse.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class StockViewModel
    {
        public StockViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            WarehouseModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public List<KeysValuesModel> WarehouseModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
        [Display(Name = "Status")]
        public string Status { get; set; }
        /// <summary>
        /// Warehouse is a single string, separate from WarehouseModelList; nothing here checks that
        /// it matches an entry in that list, and it starts null.
        /// </summary>
        [Display(Name = "Warehouse")]
        public string Warehouse { get; set; }
    }
}
