/*
 * View model for a customer's shipping-address page. It carries the customer, one shipping address
 * being edited, the list of shipping addresses, and state and district choices as key/value pairs.
 * The constructor creates every member, so a new instance holds empty objects and lists rather
 * than null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class ShippingAddressViewModel
    {
        public ShippingAddressViewModel()
        {
            CustomerModels = new CustomerModel();
            CustomerShippingAddressModels = new CustomerShippingAddressModel();
            CustomerShippingAddressModelList = new List<CustomerShippingAddressModel>();
            StateModelList = new List<KeysValuesModel>();
            DistrictModelList = new List<KeysValuesModel>();
        }

        public CustomerModel CustomerModels { get; set; }

        public CustomerShippingAddressModel CustomerShippingAddressModels { get; set; }

        public List<CustomerShippingAddressModel> CustomerShippingAddressModelList { get; set; }

        public List<KeysValuesModel> StateModelList { get; set; }

        public List<KeysValuesModel> DistrictModelList { get; set; }
    }
}
