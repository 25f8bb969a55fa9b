/*
 * View model that carries one enquiry, two lists of EnquiriesModel rows, key/value user choices, a
 * user profile and three filter strings. The Display attributes supply the labels that MVC form
 * helpers show for the filters.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class EnquiryHoldViewModel
    {
        /// <summary>
        /// The five object members are created here. Search, StartDate and EndDate start as null
        /// until they are bound or set.
        /// </summary>
        public EnquiryHoldViewModel()
        {
            EnquiryModels = new EnquiryModel();
            EnquiriesModelList = new List<EnquiriesModel>();
            SourcedModelList = new List<EnquiriesModel>();
            UserModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();

        }

        public EnquiryModel EnquiryModels { get; set; }

        public List<EnquiriesModel> EnquiriesModelList { get; set; }

        public List<EnquiriesModel> SourcedModelList { get; set; }

        public List<KeysValuesModel> UserModelList { get; set; }

        public UserProfileModel UserProfileModels { get; set; }

        [Display(Name = "Search")]
        public string Search { get; set; }

        /// <summary>
        /// The dates are plain strings, so nothing here checks that they hold valid dates or that
        /// the start comes before the end.
        /// </summary>
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }

        [Display(Name = "End Date")]
        public string EndDate { get; set; }
    }
}
