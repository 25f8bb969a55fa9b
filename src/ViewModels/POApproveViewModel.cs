/*
 * Holds one PurOrdModel, a list of PurchaseOrdersModel rows and a UserProfileModel, all created by
 * the constructor, plus three string filters for search text and a start and end date.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class POApproveViewModel
    {
        public POApproveViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// The filters stay null until set; StartDate and EndDate are strings, and this class does
        /// no date parsing or range check on them.
        /// </summary>
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
    }
}
