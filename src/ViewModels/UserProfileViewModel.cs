/*
 * Pairs one UserProfileModel with a list of them. The constructor creates both, so the list starts
 * empty and can be used without a null check.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;
    
    public class UserProfileViewModel
    {
        public UserProfileViewModel()
        {
            UserProfileModels = new UserProfileModel();

            UserProfileModelList = new List<UserProfileModel>();
        }
        public Models.UserProfileModel UserProfileModels { get; set; }
        public List<Models.UserProfileModel> UserProfileModelList { get; set; }
    }
}
