/*
 * Holds one customer and a list of customers. The constructor creates both, so a new instance has
 * an empty model and an empty list, not null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class CustomersViewModel
    {
        public CustomersViewModel()
        {
            CustomerModels = new CustomerModel();
            CustomerModelList = new List<CustomerModel>();
        }

        public CustomerModel CustomerModels { get; set; }

        public List<CustomerModel> CustomerModelList { get; set; }
    }
}
