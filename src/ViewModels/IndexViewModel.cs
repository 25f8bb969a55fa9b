/*
 * Collects count models and vendor details: a vendor count, four purchase-order counts, an enquiry
 * count and a quotation count, one VendorInfoModel, and two VendorInfoModel lists kept apart by
 * their Register and Approved names. The constructor sets all ten properties, so none starts null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class IndexViewModel
    {
        public IndexViewModel()
        {
            VendorCountModels = new VendorCountModel();
            POCountModels = new POCountModel();
            // POCountModels, POPendingCountModels, POCompleteCountModels and POMarginCountModels
            // share the POCountModel type, but each gets its own instance, so a value set on one
            // leaves the others unchanged.
            POPendingCountModels = new POCountModel();
            POCompleteCountModels = new POCountModel();
            POMarginCountModels = new POCountModel();
            EnqCountModels = new EnqCountModel();
            QuotCountModels = new QuotCountModel();
            VendorInfoModels = new VendorInfoModel();
            RegisterVendorInfoModelList = new List<VendorInfoModel>();
            ApprovedVendorInfoModelList = new List<VendorInfoModel>();
        }
        public VendorCountModel VendorCountModels { get; set; }
        public POCountModel POCountModels { get; set; }
        public POCountModel POPendingCountModels { get; set; }
        public POCountModel POCompleteCountModels { get; set; }
        public POCountModel POMarginCountModels { get; set; }
        public EnqCountModel EnqCountModels { get; set; }
        public QuotCountModel QuotCountModels { get; set; }
        public VendorInfoModel VendorInfoModels { get; set; }
        public List<VendorInfoModel> RegisterVendorInfoModelList { get; set; }
        public List<VendorInfoModel> ApprovedVendorInfoModelList { get; set; }
    }
}
