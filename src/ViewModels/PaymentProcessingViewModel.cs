/*
 * Combines one PurOrdModel, a PurchaseOrdersModel list and a UserProfileModel, all created up
 * front, with four string filters for search text, a date range and status.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class PaymentProcessingViewModel
    {
        public PaymentProcessingViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// Search, StartDate, EndDate and Status start null; the dates are plain strings, so this
        /// class checks neither their format nor their order.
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
