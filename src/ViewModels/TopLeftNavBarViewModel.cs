/*
 * Wraps one UserProfileModel, which the constructor creates so it is not null on a new instance.
 */
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class TopLeftNavBarViewModel
    {
        public TopLeftNavBarViewModel()
        {
            UserProfileModels = new UserProfileModel();
        }

        public UserProfileModel UserProfileModels { get; set; }
    }
}
