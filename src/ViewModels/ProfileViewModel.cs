/*
 * Wraps one ProfileModel, created in the constructor, and an Act string that stays null until
 * assigned.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Web;
    using Models;

    public class ProfileViewModel
    {
        public ProfileViewModel()
        {
            ProfileModels = new ProfileModel();
        }

        public Models.ProfileModel ProfileModels { get; set; }
        public string Act { get; set; }
    }
}
