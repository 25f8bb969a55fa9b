/*
 * Holds one InvoicingTermModel and a list of InvoicingTermModel entries; the constructor creates
 * both, so the list starts empty rather than null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class InvoicingTermViewModel
    {
        public InvoicingTermViewModel()
        {
            InvoicingTermModels = new InvoicingTermModel();
            InvoicingTermModelList = new List<InvoicingTermModel>();
        }
        public InvoicingTermModel InvoicingTermModels { get; set; }
        public List<InvoicingTermModel> InvoicingTermModelList { get; set; }
    }
}
