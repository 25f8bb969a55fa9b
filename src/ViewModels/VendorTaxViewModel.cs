/*
 * Pairs one VendorTaxModel with a list of them. The constructor creates both, so the list is
 * empty, not null, at first.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class VendorTaxViewModel
    {
        public VendorTaxViewModel()
        {
            VendorTaxModels = new VendorTaxModel();

            VendorTaxModelList = new List<VendorTaxModel>();
        }

        public Models.VendorTaxModel VendorTaxModels { get; set; }
        public List<Models.VendorTaxModel> VendorTaxModelList { get; set; }
    }
}
