/*
 * Two view models that bundle customer records with key/value lookup lists for forms.
 * BillingAddressViewModel pairs one customer with a billing address being edited, the list of
 * billing addresses, and state and district choices. CustomerViewModel gathers a customer with
 * billing, shipping and contact records, a list of customers, and the dropdown sources a customer
 * form draws on. Both constructors create every member up front, so a freshly built instance
 * exposes empty models and lists instead of null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class BillingAddressViewModel
    {
        /// <summary>
        /// All five members are created here. A caller can still assign null through the public
        /// setters.
        /// </summary>
        public BillingAddressViewModel()
        {
            CustomerModels = new CustomerModel();
            CustomerBillingAddressModels = new CustomerBillingAddressModel();
            CustomerBillingAddressModelList = new List<CustomerBillingAddressModel>();
            StateModelList = new List<KeysValuesModel>();
            DistrictModelList = new List<KeysValuesModel>();
        }

        public CustomerModel CustomerModels { get; set; }

        public CustomerBillingAddressModel CustomerBillingAddressModels { get; set; }

        public List<CustomerBillingAddressModel> CustomerBillingAddressModelList { get; set; }

        public List<KeysValuesModel> StateModelList { get; set; }

        public List<KeysValuesModel> DistrictModelList { get; set; }
    }

    public class CustomerViewModel
    {
        /// <summary>
        /// All twelve members are created here, so reading any model or list on a new instance
        /// cannot throw a null reference.
        /// </summary>
        public CustomerViewModel()
        {
            CustomerModels = new CustomerModel();
            CustomerBillingAddressModels = new CustomerBillingAddressModel();
            CustomerShippingAddressModels = new CustomerShippingAddressModel();
            CustomerContactDetailModels = new CustomerContactDetailModel();
            CustomerModelList = new List<CustomerModel>();
            CountryModelList = new List<KeysValuesModel>();
            StateModelList = new List<KeysValuesModel>();
            DistrictModelList = new List<KeysValuesModel>();
            GroupNameModelList = new List<KeysValuesModel>();
            IndTypeModelList = new List<KeysValuesModel>();
            UserModelList = new List<KeysValuesModel>();
            CustomersModelList = new List<KeysValuesModel>();

        }

        public CustomerModel CustomerModels { get; set; }

        public CustomerBillingAddressModel CustomerBillingAddressModels { get; set; }

        public CustomerShippingAddressModel CustomerShippingAddressModels { get; set; }

        public CustomerContactDetailModel CustomerContactDetailModels { get; set; }

        /// <summary>
        /// CustomerModelList holds full CustomerModel records, while CustomersModelList below holds
        /// KeysValuesModel pairs. Despite the similar names, they are different types.
        /// </summary>
        public List<CustomerModel> CustomerModelList { get; set; }

        public List<KeysValuesModel> CountryModelList { get; set; }

        public List<KeysValuesModel> StateModelList { get; set; }

        public List<KeysValuesModel> DistrictModelList { get; set; }

        public List<KeysValuesModel> GroupNameModelList { get; set; }

        public List<KeysValuesModel> IndTypeModelList { get; set; }

        public List<KeysValuesModel> UserModelList { get; set; }

        public List<KeysValuesModel> CustomersModelList { get; set; }
    }
}
