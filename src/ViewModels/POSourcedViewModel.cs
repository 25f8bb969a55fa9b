/*
 * Holds one PurOrdModel, two PurchaseOrdersModel lists, a KeysValuesModel list of users and a
 * UserProfileModel, all created by the constructor, plus search text and start and end dates as
 * strings that start null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class POSourcedViewModel
    {
        public POSourcedViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            // POSourcedModelList is a second, independent list of the same PurchaseOrdersModel
            // type, so it can hold a different set of rows from PurchaseOrdersModelList.
            POSourcedModelList = new List<PurchaseOrdersModel>();
            UserModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public List<PurchaseOrdersModel> POSourcedModelList { get; set; }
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
