/*
 * Holds one PackagingTermModel and a list of them. Both are created in the constructor, so code
 * can add to or enumerate the list without a null check.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class PackagingTermViewModel
    {
        public PackagingTermViewModel()
        {
            PackagingTermModels = new PackagingTermModel();

            PackagingTermModelList = new List<PackagingTermModel>();
        }

        public Models.PackagingTermModel PackagingTermModels { get; set; }
        public List<Models.PackagingTermModel> PackagingTermModelList { get; set; }
    }
}
