/*
 * Holds one PurOrdModel, a list of PurchaseOrdersModel rows, a UserProfileModel, a warehouse list
 * and four string filters for search text, date range and status. The constructor creates the four
 * object properties; the filters are left null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class MaterialPickupViewModel
    {
        public MaterialPickupViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            UserProfileModels = new UserProfileModel();
            WarehouseModelList = new List<KeysValuesModel>();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// Warehouses the received material can go into (key = warehouse id, as InvStock.Warehouse stores it).
        /// </summary>
        public List<KeysValuesModel> WarehouseModelList { get; set; }
        /// <summary>
        /// Search, StartDate, EndDate and Status are plain strings that start null; the Display
        /// names supply their label text, and no date format or status value is checked here.
        /// </summary>
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
        [Display(Name = "Status")]
        public string Status { get; set; }
    }
}
