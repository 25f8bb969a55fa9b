namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Holds one SellerPanelUsageModel and a list of them. The constructor creates both, so a new
    /// instance has an empty list that can be enumerated at once.
    /// </summary>
    public class SellerPanelUsageViewModel
    {
        public SellerPanelUsageViewModel()
        {
            SellerPanelUsageModels = new SellerPanelUsageModel();

            SellerPanelUsageModelList = new List<SellerPanelUsageModel>();
        }

        public Models.SellerPanelUsageModel SellerPanelUsageModels { get; set; }
        public List<Models.SellerPanelUsageModel> SellerPanelUsageModelList { get; set; }
    }
}
