/*
 * Holds one VendorContactModel, a list of contacts, and KeysValuesModel lists for states and
 * countries. The constructor creates all four properties, so each list starts empty, not null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class VendorContactViewModel
    {
        public VendorContactViewModel()
        {
            VendorContactModels = new VendorContactModel();

            VendorContactModelList = new List<VendorContactModel>();
            // The state and country lists are separate instances, so filling one does not fill the
            // other.
            StateModelList = new List<KeysValuesModel>();
            CountryModelList = new List<KeysValuesModel>();
        }

        public Models.VendorContactModel VendorContactModels { get; set; }
        public List<Models.VendorContactModel> VendorContactModelList { get; set; }

        public List<Models.KeysValuesModel> StateModelList { get; set; }
        public List<Models.KeysValuesModel> CountryModelList { get; set; }
    }
}
