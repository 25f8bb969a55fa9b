/*
 * Combines one PurOrdModel, a UserProfileModel, a list of PurchaseOrdersModel rows and a
 * KeysValuesModel list of users, all created by the constructor, with search and date-range string
 * filters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class POAssignViewModel
    {
        public POAssignViewModel()
        {
            PurOrdModels = new PurOrdModel();
            UserProfileModels = new UserProfileModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            // UserModelList starts empty rather than null, so it can be enumerated on a new
            // instance; the filters below are not initialized and start null.
            UserModelList = new List<KeysValuesModel>();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public List<KeysValuesModel> UserModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
    }
}
