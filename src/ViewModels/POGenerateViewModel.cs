/*
 * Holds one PurOrdModel, one POGenerateModel, two separate PurchaseOrdersModel lists, three
 * KeysValuesModel lists for users and vendor and buyer billing addresses, and a UserProfileModel,
 * followed by three string filters. The constructor creates all eight object properties; the
 * filters start null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class POGenerateViewModel
    {
        public POGenerateViewModel()
        {
            PurOrdModels = new PurOrdModel();
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            // GeneratePOModelList has the same element type as PurchaseOrdersModelList but is a
            // distinct list, so items added to one do not appear in the other.
            GeneratePOModelList = new List<PurchaseOrdersModel>();
            POGenerateModels = new POGenerateModel();
            UserModelList = new List<KeysValuesModel>();
            // The vendor and buyer billing address lists are also separate instances of the same
            // KeysValuesModel list type.
            VendorBillingAddressList = new List<KeysValuesModel>();
            BuyerBillingAddressList = new List<KeysValuesModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PurOrdModel PurOrdModels { get; set; }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public List<PurchaseOrdersModel> GeneratePOModelList { get; set; }
        public POGenerateModel POGenerateModels { get; set; }
        public List<KeysValuesModel> UserModelList { get; set; }
        public List<KeysValuesModel> VendorBillingAddressList { get; set; }
        public List<KeysValuesModel> BuyerBillingAddressList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        [Display(Name = "Search")]
        public string Search { get; set; }
        [Display(Name = "Start Date")]
        public string StartDate { get; set; }
        [Display(Name = "End Date")]
        public string EndDate { get; set; }
    }
}
