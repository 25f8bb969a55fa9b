using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class EnquiryReportViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public EnquiryReportViewModel()
        {
            EnquiriesModelList = new List<EnquiriesModel>();
            CustomerModelList = new List<KeysValuesModel>();
            UserModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
        }

        public List<EnquiriesModel> EnquiriesModelList { get; set; }

        public List<KeysValuesModel> CustomerModelList { get; set; }

        public List<KeysValuesModel> UserModelList { get; set; }

        public UserProfileModel UserProfileModels { get; set; }

        [Display(Name = "Search")]
        public string Search { get; set; }

        /// <summary>
        /// The start and end dates are raw strings, so they must be parsed before filtering.
        /// </summary>
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }

        [Display(Name = "End Date")]
        public string EndDate { get; set; }

        [Display(Name = "Customer")]
        public string Customer { get; set; }

        [Display(Name = "User")]
        public string User { get; set; }

        [Display(Name = "Enquiry Type")]
        public string EnquiryType { get; set; }

        [Display(Name = "Type")]
        public string Type { get; set; }

        [Display(Name = "Quote Price")]
        public double QuotePrice { get; set; }

        [Display(Name = "TAT")]
        public double TAT { get; set; }
    }
}
