/*
 * Pairs one OperationModel with a list of them. The constructor creates both, so the list is
 * empty, not null, until it is filled or reassigned.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class OperationViewModel
    {
        public OperationViewModel()
        {
            OperationModels = new OperationModel();

            OperationModelList = new List<OperationModel>();
        }

        public Models.OperationModel OperationModels { get; set; }
        public List<Models.OperationModel> OperationModelList { get; set; }
    }
}
