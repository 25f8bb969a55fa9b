/*
 * Carries one CountryModel and a list of them, both created in the constructor, so a new instance
 * needs no null check.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class CountryViewModel
    {
        public CountryViewModel()
        {
            CountryModels = new CountryModel();
            CountryModelList = new List<CountryModel>();
        }
        public CountryModel CountryModels { get; set; }
        public List<CountryModel> CountryModelList { get; set; }
    }
}
