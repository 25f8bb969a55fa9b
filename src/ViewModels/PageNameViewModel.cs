/*
 * Holds one PageNameModel and a list of them. Both are created up front, so a new instance never
 * exposes a null list.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class PageNameViewModel
    {
        public PageNameViewModel()
        {
            PageNameModels = new PageNameModel();

            PageNameModelList = new List<PageNameModel>();
        }

        public Models.PageNameModel PageNameModels { get; set; }
        public List<Models.PageNameModel> PageNameModelList { get; set; }
    }
}
