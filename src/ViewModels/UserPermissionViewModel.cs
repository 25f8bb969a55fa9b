namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Groups data for user permissions: a RegisterViewModel, a PageName, a UserLoginModel item and
    /// list, a KeysValuesModel item and list, and a PageNameModel item and list. The constructor
    /// creates all eight properties.
    /// </summary>
    public class UserPermissionViewModel
    {
        public UserPermissionViewModel()
        {
            // UserPermissionModels holds a PageName, not a PageNameModel; PageModels and
            // PageModelList carry the PageNameModel type, so the two must not be mixed.
            UserPermissionModels = new PageName();
            RegisterViewModels = new RegisterViewModel();
            AddUserModels = new UserLoginModel();
            AddUserModelList = new List<UserLoginModel>();
            KeysValuesModels = new KeysValuesModel();
            KeysValuesModelList = new List<KeysValuesModel>();
            PageModels = new PageNameModel();
            PageModelList = new List<PageNameModel>();
        }

        public RegisterViewModel RegisterViewModels { get; set; }

        public Models.PageName UserPermissionModels { get; set; }
        public Models.UserLoginModel AddUserModels { get; set; }
        public List<Models.UserLoginModel> AddUserModelList { get; set; }
        public Models.KeysValuesModel KeysValuesModels { get; set; }
        public List<Models.KeysValuesModel> KeysValuesModelList { get; set; }
        public Models.PageNameModel PageModels { get; set; }
        public List<Models.PageNameModel> PageModelList { get; set; }
    }
}
