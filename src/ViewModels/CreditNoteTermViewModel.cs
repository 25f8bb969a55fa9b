/*
 * Bundles one CreditNoteTermModel with a list of CreditNoteTermModel entries; the constructor
 * creates both, and the public setters let either be replaced, including with null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class CreditNoteTermViewModel
    {
        public CreditNoteTermViewModel()
        {
            CreditNoteTermModels = new CreditNoteTermModel();
            CreditNoteTermModelList = new List<CreditNoteTermModel>();
        }
        public CreditNoteTermModel CreditNoteTermModels { get; set; }
        public List<CreditNoteTermModel> CreditNoteTermModelList { get; set; }
    }
}
