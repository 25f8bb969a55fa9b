/*
 * View model for a customer's contact-details page. It carries the customer, one contact being
 * edited, the list of contacts, and state and district choices as key/value pairs. The constructor
 * creates every member, so a new instance holds empty objects and lists rather than null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class CustomerContactDetailViewModel
    {
        public CustomerContactDetailViewModel()
        {
            CustomerModels = new CustomerModel();
            CustomerContactDetailModels = new CustomerContactDetailModel();
            CustomerContactDetailModelList = new List<CustomerContactDetailModel>();
            StateModelList = new List<KeysValuesModel>();
            DistrictModelList = new List<KeysValuesModel>();
        }

        public CustomerModel CustomerModels { get; set; }

        public CustomerContactDetailModel CustomerContactDetailModels { get; set; }

        public List<CustomerContactDetailModel> CustomerContactDetailModelList { get; set; }

        public List<KeysValuesModel> StateModelList { get; set; }

        public List<KeysValuesModel> DistrictModelList { get; set; }
    }
}
