using System.Collections.Generic;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class ApprovalLevelViewModel
    {
        /// <summary>
        /// Every list and model starts non-null, so a view can render with no data loaded.
        /// </summary>
        public ApprovalLevelViewModel()
        {
            ApprovalLevelModels = new ApprovalLevelModel();
            ApprovalLevelModelList = new List<ApprovalLevelModel>();
            Level1UserModelList = new List<KeysValuesModel>();
            Level2UserModelList = new List<KeysValuesModel>();
        }

        public ApprovalLevelModel ApprovalLevelModels { get; set; }

        public List<ApprovalLevelModel> ApprovalLevelModelList { get; set; }

        public List<KeysValuesModel> Level1UserModelList { get; set; }

        public List<KeysValuesModel> Level2UserModelList { get; set; }
    }
}
