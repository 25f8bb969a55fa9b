/*
 * Holds one purchase-order line as a single flat object: order-level data, one line item's
 * product, quantity and price data, and the approval, payment-request, invoice and dispatch fields
 * that come after. It has no Table or Key attribute, so nothing here maps it to a database table.
 * Its DataAnnotations give display captions through Display and input checks through StringLength
 * and Required. Dates are kept as strings rather than DateTime, so any parsing or formatting
 * happens wherever the object is filled or read. The quantity, price and total fields are
 * independent doubles, and no property computes one from another.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// No constructor or defaults, so every string starts as null and every number as 0 until a
    /// caller assigns it.
    /// </summary>
    public class PurchaseOrdersModel
    {
        /// <summary>
        /// Plain string with no attributes: unlike the entity classes, nothing here marks it as a
        /// key or fills it with a GUID.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// StringLength(255) rejects values longer than 255 characters during validation, and a
        /// null value passes because only Required checks for presence.
        /// </summary>
        [Display(Name = "VPO Number")]
        [StringLength(255)]
        public string VPONumber { get; set; }

        /// <summary>
        /// The property is PONumber but the caption is "Cust PO No", so views that render the
        /// Display name show a different label from the property name.
        /// </summary>
        [Display(Name = "Cust PO No")]
        [StringLength(255)]
        public string PONumber { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255)]
        public string POId { get; set; }

        [Display(Name = "PO Assign To")]
        [StringLength(255)]
        public string POAssignTo { get; set; }

        [Display(Name = "PO Created By")]
        [StringLength(255)]
        public string POCreatedBy { get; set; }

        [Display(Name = "PO Sent By")]
        [StringLength(255)]
        public string POSentBy { get; set; }

        [Display(Name = "PO File")]
        [StringLength(255)]
        public string POFile { get; set; }

        /// <summary>
        /// A count stored as given; nothing here derives it from the number of line rows.
        /// </summary>
        [Display(Name = "Line Items")]
        public int LineItems { get; set; }

        /// <summary>
        /// Held as text, so the format is whatever the filling code writes, and sorting these
        /// strings follows calendar order only if that format does.
        /// </summary>
        [Display(Name = "Order Date")]
        [StringLength(255)]
        public string OrderDate { get; set; }

        [Display(Name = "Delivery Date")]
        [StringLength(255)]
        public string ExpDlvDate { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        public string CustomerName { get; set; }

        /// <summary>
        /// POPId is one of only four Required members, with LineNo, Quantity and OrderedQuantity,
        /// and a null, empty or whitespace-only value fails validation.
        /// </summary>
        [Display(Name = "POP Id")]
        [StringLength(255), Required]
        public string POPId { get; set; }

        /// <summary>
        /// Required on an int cannot fail when the object is validated, because the value is never
        /// null and defaults to 0, so a line number of 0 passes.
        /// </summary>
        [Display(Name = "Line No")]
        [Required]
        public int LineNo { get; set; }

        [Display(Name = "Customer Material Code")]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        [Display(Name = "Product")]
        [StringLength(255)]
        public string Product { get; set; }

        [Display(Name = "ModelNo")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Product Category")]
        [StringLength(255)]
        public string PrdCtgry { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        public string SKUNo { get; set; }

        /// <summary>
        /// Allows up to 1000 characters, four times the 255 used by most text fields.
        /// </summary>
        [Display(Name = "Spec / Remark")]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// Quantity and OrderedQuantity are Required doubles, which like LineNo always hold a
        /// value, so 0 passes validation.
        /// </summary>
        [Display(Name = "Qty")]
        [Required]
        public double Quantity { get; set; }

        [Display(Name = "Ord. Qty")]
        [Required]
        public double OrderedQuantity { get; set; }

        /// <summary>
        /// ReceiveQuantity, RemainingQuantity, RequestQuantity and StockQty are stored values only:
        /// RemainingQuantity is not computed from the others here, so it is only as accurate as the
        /// code that sets it.
        /// </summary>
        [Display(Name = "Rcv Qty")]
        public double ReceiveQuantity { get; set; }

        [Display(Name = "Rem Qty")]
        public double RemainingQuantity { get; set; }

        [Display(Name = "Req Qty")]
        public double RequestQuantity { get; set; }
        [Display(Name = "Stock Qty")]
        public double StockQty { get; set; }

        /// <summary>
        /// Total and TotalWTax are plain stored doubles, and no tax is calculated from GST in this
        /// class.
        /// </summary>
        [Display(Name = "Total")]
        public double Total { get; set; }

        [Display(Name = "Total W Tax")]
        public double TotalWTax { get; set; }

        [Display(Name = "Unit")]
        public string Unit { get; set; }

        [Display(Name = "Sale Price")]
        public double Price { get; set; }

        [Display(Name = "List Price")]
        public double ListPrice { get; set; }

        [Display(Name = "Total Price")]
        public double TotalPrice { get; set; }

        [Display(Name = "Margin")]
        public double Margin { get; set; }

        [Display(Name = "Disc")]
        public double Discount { get; set; }

        [Display(Name = "Vendor Disc")]
        public double VendorDiscount { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        [Display(Name = "Enq. Id")]
        [StringLength(255)]
        public string EnqId { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string VendorId { get; set; }

        [Display(Name = "Vendor Price")]
        public double VendorPrice { get; set; }

        [Display(Name = "Last Vendor")]
        [StringLength(255)]
        public string LastVendorId { get; set; }

        [Display(Name = "Last Vendor Price")]
        public double LastVendorPrice { get; set; }

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

        /// <summary>
        /// Free-text remark fields get a 4000-character limit, as do the invoice fields further
        /// down.
        /// </summary>
        [Display(Name = "Low Mar. Remarks")]
        [StringLength(4000)]
        public string LMRemarks { get; set; }

        [Display(Name = "Pmnt Req. Remarks")]
        [StringLength(4000)]
        public string PORRemarks { get; set; }

        /// <summary>
        /// Each workflow date that follows is also a string with the 255-character limit, not a
        /// DateTime.
        /// </summary>
        [Display(Name = "PA Date")]
        [StringLength(255)]
        public string PADate { get; set; }
        [Display(Name = "PO App. Date")]
        [StringLength(255)]
        public string POADate { get; set; }
        [Display(Name = "PO Gen. Date")]
        [StringLength(255)]
        public string POGDate { get; set; }
        [Display(Name = "Pmnt Req. Date")]
        [StringLength(255)]
        public string PReqDate { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "PI Upload")]
        [StringLength(255)]
        public string PIUpload { get; set; }

        /// <summary>
        /// BackStage and CurrentStage have no allowed-value list, so any text up to 255 characters
        /// passes validation.
        /// </summary>
        [Display(Name = "Back Stage")]
        [StringLength(255)]
        public string BackStage { get; set; }


        [Display(Name = "Current Stage")]
        [StringLength(255)]
        public string CurrentStage { get; set; }

        [Display(Name = "Vendor Invoice")]
        [StringLength(4000)]
        public string VendorInvoice { get; set; }

        [Display(Name = "Req Invoice No")]
        [StringLength(4000)]
        public string RInvoiceNo { get; set; }

        [Display(Name = "Requested By")]
        [StringLength(255)]

        public string RequestedBy { get; set; }
        [Display(Name = "Invoice No")]
        [StringLength(4000)]
        public string InvoiceNo { get; set; }

        [Display(Name = "Invoice Upload")]
        [StringLength(255)]
        public string InvUpload { get; set; }

        [Display(Name = "Invoice Date")]
        [StringLength(255)]
        public string InvUploadDate { get; set; }

        [Display(Name = "Received Date")]
        [StringLength(255)]
        public string MRcvDate { get; set; }

        [Display(Name = "Trans/Courier")]
        [StringLength(255)]
        public string TransCourier { get; set; }

        [Display(Name = "LR/AWB No.")]
        [StringLength(255)]
        public string LRAwbNo { get; set; }

        [Display(Name = "Bil-T")]
        [StringLength(255)]
        public string BilT { get; set; }

        [Display(Name = "Courier Charges")]

        public double CourierCharges { get; set; }

        [Display(Name = "Remarks")]
        [StringLength(4000)]
        public string DispatchRemarks { get; set; }

        [Display(Name = "Not App. Remark")]
        [StringLength(4000)]
        public string NotAppRemark { get; set; }
        /// <summary>
        /// A second expected-delivery field next to ExpDlvDate, with no StringLength, so its text
        /// is not length-checked, and the two properties are not linked.
        /// </summary>
        [Display(Name = "Exp Delivery Date")]

        public string ExpDelvDate { get; set; }
        [Display(Name = "PO Assign By")]
        [StringLength(255)]

        public string POAssignBy { get; set; }
        [Display(Name = "PO Sourced By")]
        [StringLength(255)]
        public string POSourcedBy { get; set; }

        [Display(Name = "PO Generate By")]
        [StringLength(255)]

        public string POGenerateBy { get; set; }

        [Display(Name = "PO Approved By")]
        [StringLength(255)]
        public string POApprovedBy { get; set; }

        [Display(Name = "Pmnt Req. No.")]
        [StringLength(255)]
        public string PmntReqNo { get; set; }

        /// <summary>
        /// A lead time arrives as whatever text the caller supplies, not as a numeric or TimeSpan
        /// value.
        /// </summary>
        [Display(Name = "Lead Time")]
        [StringLength(255)]
        public string IndLeadTime { get; set; }
    }
}
