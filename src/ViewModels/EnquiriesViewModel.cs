using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class EnquiriesViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public EnquiriesViewModel()
        {
            EnquiriesModelList = new List<EnquiriesModel>();
            UserProfileModels = new UserProfileModel();
        }

        public List<EnquiriesModel> EnquiriesModelList { get; set; }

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
    }
}
