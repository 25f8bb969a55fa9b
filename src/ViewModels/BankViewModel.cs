/*
 * Pairs one BankModel with a list of BankModel entries, both created in the constructor so neither
 * starts out null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class BankViewModel
    {
        public BankViewModel()
        {
            BankModels = new BankModel();
            BankModelList = new List<BankModel>();
        }
        public BankModel BankModels { get; set; }
        public List<BankModel> BankModelList { get; set; }
    }
}
