/*
 * Holds a PurchaseOrdersModel list, one RequestInvoiceModel and a list of them, one InvStockModel,
 * one PurOrdModel, a UserProfileModel and two KeysValuesModel lists for billing and shipping
 * addresses. The constructor creates all eight, leaving POId and CustomerPO as null strings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class RequestInvoiceViewModel
    {
        public RequestInvoiceViewModel()
        {
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            InvStockModels = new InvStockModel();
            RequestInvoiceModels = new RequestInvoiceModel();
            RequestInvoiceModelList = new List<RequestInvoiceModel>();
            PurOrdModels = new PurOrdModel();
            UserProfileModels = new UserProfileModel();
            CustomerBilAddModelList = new List<KeysValuesModel>();
            CustomerShipAddModelList = new List<KeysValuesModel>();
        }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public InvStockModel InvStockModels { get; set; }
        public RequestInvoiceModel RequestInvoiceModels { get; set; }
        public List<RequestInvoiceModel> RequestInvoiceModelList { get; set; }
        public PurOrdModel PurOrdModels { get; set; }
        public List<KeysValuesModel> CustomerBilAddModelList { get; set; }
        public List<KeysValuesModel> CustomerShipAddModelList { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// POId is a string rather than a number, so any identifier format is accepted here; like
        /// CustomerPO it carries a Display name for its label and no validation attribute.
        /// </summary>
        [Display(Name = "PO Id")]
        public string POId { get; set; }
        [Display(Name = "Customer PO")]
        public string CustomerPO { get; set; }
    }
}
