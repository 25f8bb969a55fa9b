/*
 * Holds one VendorCreditModel and a list of them, both created in the constructor, plus three
 * KeysValuesModel lists.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class VendorCreditViewModel
    {
        public VendorCreditViewModel()
        {
            VendorCreditModels = new VendorCreditModel();

            VendorCreditModelList = new List<VendorCreditModel>();
        }

        public Models.VendorCreditModel VendorCreditModels { get; set; }
        public List<Models.VendorCreditModel> VendorCreditModelList { get; set; }

        /// <summary>
        /// The constructor does not create these three lists, so each is null until the caller
        /// assigns it.
        /// </summary>
        public List<Models.KeysValuesModel> CreditTypeModelList { get; set; }
        public List<Models.KeysValuesModel> PayInitFormModelList { get; set; }
        public List<Models.KeysValuesModel> CreditNoteTermsModelList { get; set; }
    }
}
