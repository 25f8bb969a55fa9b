/*
 * Pairs one PORequestPaymentModel with a list of them and adds a UserProfileModel; all three are
 * created in the constructor, so a new instance has no null member and the list starts empty.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class PORequestPaymentViewModel
    {
        public PORequestPaymentViewModel()
        {
            PORequestPaymentModels = new PORequestPaymentModel();
            PORequestPaymentModelList = new List<PORequestPaymentModel>();
            UserProfileModels = new UserProfileModel();
        }
        public PORequestPaymentModel PORequestPaymentModels { get; set; }
        public List<PORequestPaymentModel> PORequestPaymentModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
    }
}
