namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Pairs one UomModel with a list of them. The constructor creates both, so neither starts
    /// null.
    /// </summary>
    public class UomViewModel
    {
        public UomViewModel()
        {
            UomModels = new UomModel();

            UomModelList = new List<UomModel>();
        }

        public Models.UomModel UomModels { get; set; }
        public List<Models.UomModel> UomModelList { get; set; }
    }
}
