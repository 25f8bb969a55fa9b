/*
 * Holds one VendorAdtlInfoModel and a list of them. Both are created in the constructor, so a new
 * instance never exposes a null list.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class VendorAdtlViewModel
    {
        public VendorAdtlViewModel()
        {
            VendorAdtlInfoModels = new VendorAdtlInfoModel();

            VendorAdtlInfoModelList = new List<VendorAdtlInfoModel>();
        }

        public Models.VendorAdtlInfoModel VendorAdtlInfoModels { get; set; }
        public List<Models.VendorAdtlInfoModel> VendorAdtlInfoModelList { get; set; }
    }
}
