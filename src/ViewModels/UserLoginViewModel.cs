/*
 * Nests a RegisterViewModel beside one UserLoginModel, a UserLoginModel list and a
 * UserProfileModel list; the constructor creates all four, while the Act string is left null.
 */
using System.Collections.Generic;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class UserLoginViewModel
    {
        public UserLoginViewModel()
        {
            RegisterViewModels = new RegisterViewModel();
            UserLoginModels = new UserLoginModel();
            UserLoginModelList = new List<UserLoginModel>();
            UserProfileModelList = new List<UserProfileModel>();
        }
        public RegisterViewModel RegisterViewModels { get; set; }
        public UserLoginModel UserLoginModels { get; set; }
        public List<UserLoginModel> UserLoginModelList { get; set; }
        public List<UserProfileModel> UserProfileModelList { get; set; }
        /// <summary>
        /// Act has no Display name or default value, so it stays null until set.
        /// </summary>
        public string Act { get; set; }
    }
}
