/*
 * View model pairing a list of POMarginModel rows with single stock, order and invoice-request
 * models, several key/value lookup lists for dropdowns, one user profile, and five string filters.
 * The constructor creates every object member, so only the filter strings start as null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class POMarginViewModel
    {
        public POMarginViewModel()
        {
            POMarginModelList = new List<POMarginModel>();
            InvStockModels = new InvStockModel();
            PurOrdModels = new PurOrdModel();
            RequestInvoiceModels = new RequestInvoiceModel();
            WarehouseModelList = new List<KeysValuesModel>();
            UserProfileModelList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
            UserModelList = new List<KeysValuesModel>();
            CustomerModelList = new List<KeysValuesModel>();
        }

        public List<POMarginModel> POMarginModelList { get; set; }

        public InvStockModel InvStockModels { get; set; }

        public PurOrdModel PurOrdModels { get; set; }

        public RequestInvoiceModel RequestInvoiceModels { get; set; }

        public List<KeysValuesModel> WarehouseModelList { get; set; }

        /// <summary>
        /// UserProfileModelList holds key/value pairs, while UserProfileModels is one full profile.
        /// UserModelList below is a separate key/value list.
        /// </summary>
        public List<KeysValuesModel> UserProfileModelList { get; set; }

        public UserProfileModel UserProfileModels { get; set; }

        public List<KeysValuesModel> CustomerModelList { get; set; }

        public List<KeysValuesModel> UserModelList { get; set; }

        [Display(Name = "Search")]
        public string Search { get; set; }
        /// <summary>
        /// StartDate and EndDate are unconstrained strings, so any code that compares them as dates
        /// has to parse them first. Customer and User are likewise plain text filters.
        /// </summary>
        [Display(Name ="Start Date")]
        public string StartDate { get; set; }
        [Display(Name ="End Date")]
        public string EndDate { get; set; }
        [Display(Name = "Customer")]
        public string Customer { get; set; }
        [Display(Name ="User")]
        public string User { get; set; }
    }
}
