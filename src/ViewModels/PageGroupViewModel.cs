/*
 * Pairs one PageGroupModel with a list of them. The constructor creates both, so the list starts
 * empty rather than null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class PageGroupViewModel
    {
        public PageGroupViewModel()
        {
            PageGroupModels = new PageGroupModel();

            PageGroupModelList = new List<PageGroupModel>();
        }

        public Models.PageGroupModel PageGroupModels { get; set; }
        public List<Models.PageGroupModel> PageGroupModelList { get; set; }
    }
}
