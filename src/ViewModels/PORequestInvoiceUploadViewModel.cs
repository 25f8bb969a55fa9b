using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class PORequestInvoiceUploadViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public PORequestInvoiceUploadViewModel()
        {
            RequestInvoiceUploadModels = new RequestInvoiceUploadModel();
        }

        public RequestInvoiceUploadModel RequestInvoiceUploadModels { get; set; }
    }
}
