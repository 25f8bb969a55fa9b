/*
 * Bundles one instance each of the vendor info, contact, bank, credit, tax and additional-info
 * models, so a single object carries a whole vendor profile. The constructor creates all six, so
 * no section starts null and each property holds a single item, not a list.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Web;
    using Models;
    public class VendorProfileViewModel
    {
        public VendorProfileViewModel()
        {
            VendorInfoModels = new VendorInfoModel();
            VendorContactModels = new VendorContactModel();
            VendorBankModels = new VendorBankModel();
            VendorCreditModels = new VendorCreditModel();
            VendorTaxModels = new VendorTaxModel();
            VendorAdtlInfoModels = new VendorAdtlInfoModel();
        }

        public Models.VendorInfoModel VendorInfoModels { get; set; }
        public Models.VendorContactModel VendorContactModels { get; set; }
        public Models.VendorBankModel VendorBankModels { get; set; }
        public Models.VendorCreditModel VendorCreditModels { get; set; }
        public Models.VendorTaxModel VendorTaxModels { get; set; }
        public Models.VendorAdtlInfoModel VendorAdtlInfoModels { get; set; }
    }
}
