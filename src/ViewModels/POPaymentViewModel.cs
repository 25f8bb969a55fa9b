/*
 * Holds a UserProfileModel, one POPaymentModel and a list of POPaymentModel entries; the
 * constructor creates all three, so none is null on a new instance.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class POPaymentViewModel
    {
        public POPaymentViewModel()
        {
            UserProfileModels = new UserProfileModel();
            POPaymentModels = new POPaymentModel();
            POPaymentModelList = new List<POPaymentModel>();
        }
        public UserProfileModel UserProfileModels { get; set; }
        public POPaymentModel POPaymentModels { get; set; }
        public List<POPaymentModel> POPaymentModelList { get; set; }
    }
}
