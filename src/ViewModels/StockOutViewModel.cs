/*
 * Holds a PurchaseOrdersModel list, one PODispatchDetailModel, one RequestInvoiceModel, one
 * PurOrdModel and a UserProfileModel, all created by the constructor, plus POId and CustomerPO
 * strings that start null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;
namespace Vendor_Zenrino.ViewModels
{
    public class StockOutViewModel
    {
        public StockOutViewModel()
        {
            PurchaseOrdersModelList = new List<PurchaseOrdersModel>();
            PODispatchDetailModels = new PODispatchDetailModel();
            RequestInvoiceModels = new RequestInvoiceModel();
            PurOrdModels = new PurOrdModel();
            UserProfileModels = new UserProfileModel();
        }
        public List<PurchaseOrdersModel> PurchaseOrdersModelList { get; set; }
        public PODispatchDetailModel PODispatchDetailModels { get; set; }
        public RequestInvoiceModel RequestInvoiceModels { get; set; }
        public PurOrdModel PurOrdModels { get; set; }
        public UserProfileModel UserProfileModels { get; set; }
        /// <summary>
        /// These two strings have Display names for labels but no validation attributes, so empty
        /// or malformed values pass through this class unchecked.
        /// </summary>
        [Display(Name = "PO Id")]
        public string POId { get; set; }
        [Display(Name = "Customer PO")]
        public string CustomerPO { get; set; }
    }
}
