/*
 * Holds one PurOrdModel, a list of PurchaseOrdersModel rows and a UserProfileModel, each created
 * by the constructor, plus four string filters for search text, start date, end date and status.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class PRApprovalViewModel
    {
        public PRApprovalViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// The four filters have Display names for their labels but no default, so each is null on
        /// a new instance and none is validated here.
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
