using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class ImportSourceViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public ImportSourceViewModel()
        {
            ImportSourceList = new List<ImportSource>();
            ImportSourceModelList = new List<ImportSourceModel>();
        }

        public List<ImportSource> ImportSourceList { get; set; }

        public List<ImportSourceModel> ImportSourceModelList { get; set; }
    }
}
