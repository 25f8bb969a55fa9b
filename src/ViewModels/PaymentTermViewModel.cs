/*
 * Pairs one PaymentTermModel with a list of them. The constructor creates both, so neither is null
 * on a freshly built instance.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class PaymentTermViewModel
    {
        public PaymentTermViewModel()
        {
            PaymentTermModels = new PaymentTermModel();

            PaymentTermModelList = new List<PaymentTermModel>();
        }

        public Models.PaymentTermModel PaymentTermModels { get; set; }
        public List<Models.PaymentTermModel> PaymentTermModelList { get; set; }
    }
}
