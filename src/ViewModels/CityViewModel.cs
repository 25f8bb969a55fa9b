/*
 * Holds one CityModel and a CityModel list; the constructor creates both, so a new instance has no
 * null member.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class CityViewModel
    {
        public CityViewModel()
        {
            CityModels = new CityModel();
            CityModelList = new List<CityModel>();
        }
        public CityModel CityModels { get; set; }
        public List<CityModel> CityModelList { get; set; }
    }
}
