namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    /// <summary>
    /// Pairs one SettingModel with a list of them. The constructor creates both, so neither starts
    /// null.
    /// </summary>
    public class SettingViewModel
    {
        public SettingViewModel()
        {
            SettingModels = new SettingModel();

            SettingModelList = new List<SettingModel>();
        }

        public Models.SettingModel SettingModels { get; set; }
        public List<Models.SettingModel> SettingModelList { get; set; }
    }
}
