/*
 * Pairs one LegalStatusModel with a LegalStatusModel list, both created by the constructor so a
 * new instance has no null member.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class LegalStatusViewModel
    {
        public LegalStatusViewModel()
        {
            LegalStatusModels = new LegalStatusModel();
            LegalStatusModelList = new List<LegalStatusModel>();
        }
        public LegalStatusModel LegalStatusModels { get; set; }
        public List<LegalStatusModel> LegalStatusModelList { get; set; }
    }
}
