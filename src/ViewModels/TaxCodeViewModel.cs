namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    /// <summary>
    /// Pairs one TaxCodeModel with a list of them. The constructor creates both, so the list is
    /// never null at first.
    /// </summary>
    public class TaxCodeViewModel
    {
        public TaxCodeViewModel()
        {
            TaxCodeModels = new TaxCodeModel();
            TaxCodeModelList = new List<TaxCodeModel>();
        }

        public TaxCodeModel TaxCodeModels { get; set; }
        public List<TaxCodeModel> TaxCodeModelList { get; set; }
    }
}
