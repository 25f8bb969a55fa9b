/*
 * Holds one DeliveryModeModel and a list of DeliveryModeModel entries; the constructor gives each
 * a new value, so the list starts with zero items rather than null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class DeliveryModeViewModel
    {
        public DeliveryModeViewModel()
        {
            DeliveryModeModels = new DeliveryModeModel();
            DeliveryModeModelList = new List<DeliveryModeModel>();
        }
        public DeliveryModeModel DeliveryModeModels { get; set; }
        public List<DeliveryModeModel> DeliveryModeModelList { get; set; }
    }
}
