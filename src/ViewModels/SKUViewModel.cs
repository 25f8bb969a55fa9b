namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    /// <summary>
    /// Pairs one SKUModel with a list of them. Both are created in the constructor, so the list
    /// starts empty.
    /// </summary>
    public class SKUViewModel
    {
        public SKUViewModel()
        {
            SKUModels = new SKUModel();

            SKUModelList = new List<SKUModel>();
        }

        public Models.SKUModel SKUModels { get; set; }
        public List<Models.SKUModel> SKUModelList { get; set; }
    }
}
