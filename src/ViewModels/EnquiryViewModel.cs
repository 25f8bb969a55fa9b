/*
 * Gathers in one object a single EnquiryModel, lists of enquiries, products and import rows, and
 * eight KeysValuesModel lists for customers, billing and shipping addresses, product categories,
 * brands, SKUs, units and users. The constructor gives all fourteen properties a new value, so a
 * new instance has no null member and every list starts empty. Each property has a public setter,
 * so any of them can later be replaced, including with null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class EnquiryViewModel
    {
        public EnquiryViewModel()
        {
            EnquiryModels = new EnquiryModel();
            EnquiryModelList = new List<EnquiryModel>();
            // EnquiryList holds Enquiry objects, a separate type from EnquiryModel, so it and
            // EnquiryModelList cannot be swapped for each other.
            EnquiryList = new List<Enquiry>();
            CustomerModelList = new List<KeysValuesModel>();
            CustomerBilAddModelList = new List<KeysValuesModel>();
            CustomerShipAddModelList = new List<KeysValuesModel>();
            ProductCategoryModelList = new List<KeysValuesModel>();
            BrandModelList = new List<KeysValuesModel>();
            SKUModelList = new List<KeysValuesModel>();
            UnitModelList = new List<KeysValuesModel>();
            UserModelList = new List<KeysValuesModel>();
            ProductModelList = new List<ProductModel>();
            // The single ImportEnquiryModel and its list follow the same one-plus-list pairing as
            // EnquiryModels and EnquiryModelList.
            ImportEnquiryModels = new ImportEnquiryModel();
            ImportEnquiryModelList = new List<ImportEnquiryModel>();
        }
        public EnquiryModel EnquiryModels { get; set; }
        public List<EnquiryModel> EnquiryModelList { get; set; }
        public List<Enquiry> EnquiryList { get; set; }
        public List<KeysValuesModel> CustomerModelList { get; set; }
        public List<KeysValuesModel> CustomerBilAddModelList { get; set; }
        public List<KeysValuesModel> CustomerShipAddModelList { get; set; }
        public List<KeysValuesModel> ProductCategoryModelList { get; set; }
        public List<KeysValuesModel> BrandModelList { get; set; }
        public List<KeysValuesModel> SKUModelList { get; set; }
        public List<KeysValuesModel> UnitModelList { get; set; }
        public List<KeysValuesModel> UserModelList { get; set; }
        public List<ProductModel> ProductModelList { get; set; }
        public ImportEnquiryModel ImportEnquiryModels { get; set; }
        public List<ImportEnquiryModel> ImportEnquiryModelList { get; set; }
    }
}
