/*
 * Holds one user profile and a list of profiles; with no constructor, both properties start null.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Vendor_Zenrino.Models;

    public class LeftMenuBarViewModel
    {
        public UserProfileModel UserProfileModels { get; set; }
		public List<Models.UserProfileModel> UserProfileModelList { get; set; }
	}
}
