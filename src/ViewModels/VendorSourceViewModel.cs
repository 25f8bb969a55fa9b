/*
 * Pairs one VendorSourceModel with a list of them. The constructor creates both, so the list
 * starts empty rather than null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class VendorSourceViewModel
    {
        public VendorSourceViewModel()
        {
            VendorSourceModels = new VendorSourceModel();

            VendorSourceModelList = new List<VendorSourceModel>();
        }

        public Models.VendorSourceModel VendorSourceModels { get; set; }
        public List<Models.VendorSourceModel> VendorSourceModelList { get; set; }
    }
}
