/*
 * Pairs one VendorBankModel with a list of them and a KeysValuesModel list of bank names. The
 * constructor creates all three, so both lists start empty.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class VendorBankViewModel
    {
        public VendorBankViewModel()
        {
            VendorBankModels = new VendorBankModel();

            VendorBankModelList = new List<VendorBankModel>();
            BankNameModelList = new List<KeysValuesModel>();
        }

        public Models.VendorBankModel VendorBankModels { get; set; }
        public List<Models.VendorBankModel> VendorBankModelList { get; set; }

        public List<Models.KeysValuesModel> BankNameModelList { get; set; }
    }
}
