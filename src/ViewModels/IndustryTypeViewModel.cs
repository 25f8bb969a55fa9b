using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class IndustryTypeViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public IndustryTypeViewModel()
        {
            IndustryTypeModels = new IndustryTypeModel();
            IndustryTypeModelList = new List<IndustryTypeModel>();
        }

        public IndustryTypeModel IndustryTypeModels { get; set; }

        public List<IndustryTypeModel> IndustryTypeModelList { get; set; }
    }
}
