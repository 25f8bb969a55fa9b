namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using Models;

    /// <summary>
    /// Combines a RegisterViewModel, one UserProfileModel, a list of profiles, an Act string and a
    /// staff count.
    /// </summary>
    public class StaffViewModel
    {
        public StaffViewModel()
        {
            RegisterViewModels = new RegisterViewModel();
            UserProfileModels = new UserProfileModel();
        }

        public RegisterViewModel RegisterViewModels { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it is null until assigned; TotStaff starts
        /// at 0.
        /// </summary>
        public List<Models.UserProfileModel> UserProfileModelList { get; set; }
        public string Act { get; set; }
        public int TotStaff { get; set; }
    }
}
