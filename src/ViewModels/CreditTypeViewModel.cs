/*
 * Couples a single CreditTypeModel with a CreditTypeModel list, both set to new empty instances by
 * the constructor and replaceable through their public setters.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class CreditTypeViewModel
    {
        public CreditTypeViewModel()
        {
            CreditTypeModels = new CreditTypeModel();
            CreditTypeModelList = new List<CreditTypeModel>();
        }
        public CreditTypeModel CreditTypeModels { get; set; }
        public List<CreditTypeModel> CreditTypeModelList { get; set; }
    }
}
