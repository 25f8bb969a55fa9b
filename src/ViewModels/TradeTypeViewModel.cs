namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Holds one TradeTypeModel and a list of them. Both are created in the constructor, so the
    /// list starts empty rather than null.
    /// </summary>
    public class TradeTypeViewModel
    {
        public TradeTypeViewModel()
        {
            TradeTypeModels = new TradeTypeModel();

            TradeTypeModelList = new List<TradeTypeModel>();
        }

        public Models.TradeTypeModel TradeTypeModels { get; set; }
        public List<Models.TradeTypeModel> TradeTypeModelList { get; set; }
    }
}
