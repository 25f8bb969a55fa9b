using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class CompanyGroupViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public CompanyGroupViewModel()
        {
            CompanyGroupModels = new CompanyGroupModel();
            CompanyGroupModelList = new List<CompanyGroupModel>();
        }

        public CompanyGroupModel CompanyGroupModels { get; set; }

        public List<CompanyGroupModel> CompanyGroupModelList { get; set; }
    }
}
