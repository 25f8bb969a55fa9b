/*
 * Carries one PaymentInitationFormModel and a list of them for a view. The constructor creates
 * both, so the list starts empty and code can enumerate it straight away.
 */
namespace Vendor_Zenrino.ViewModels
{
    using System.Collections.Generic;
    using System.Web;
    using Models;

    public class PaymentInitationFormViewModel
    {
        public PaymentInitationFormViewModel()
        {
            PaymentInitationFormModels = new PaymentInitationFormModel();

            PaymentInitationFormModelList = new List<PaymentInitationFormModel>();
        }

        public Models.PaymentInitationFormModel PaymentInitationFormModels { get; set; }
        public List<Models.PaymentInitationFormModel> PaymentInitationFormModelList { get; set; }
    }
}
