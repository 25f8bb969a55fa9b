/*
 * Holds one PurOrdModel, a PurchaseOrdersModel list and a UserProfileModel, each created by the
 * constructor, alongside four string filters for search text, start date, end date and status.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class RequestPaymentViewModel
    {
        public RequestPaymentViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// None of the four filters is initialized, so each starts null, and the date strings are
        /// stored as given without parsing.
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
