/*
 * Holds one enquiry line as a flat record for views and forms. It mirrors the Enquiry columns, but
 * has CustomerName, Product, PrdCtgry, Brand and Unit where Enquiry has the matching Id columns,
 * and it keeps every date as a string. It adds purchase and delivery fields that Enquiry lacks:
 * ordered, received, remaining and stock quantities, totals with tax, invoice, courier and
 * dispatch details, and approval, hold and regret remarks. Display names supply labels, and
 * StringLength and Required drive DataAnnotations validation when an instance is bound or
 * validated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class EnquiriesModel
    {
        /// <summary>
        /// Id has no validation attributes here, unlike the keyed Id on Enquiry, so it may be null
        /// or any length.
        /// </summary>
        public string Id { get; set; }
        [Display(Name = "Quotation Number"), StringLength(255)]
        public string QuotationNumber { get; set; }
        [Display(Name = "Enq Id"), StringLength(255)]
        public string EnqId { get; set; }
        [Display(Name = "Enq Type"), StringLength(255)]
        public string EnqType { get; set; }
        [Display(Name = "Type"), StringLength(255)]
        public string Type { get; set; }
        [Display(Name = "Enq Assign To"), StringLength(255)]
        public string EnqAssignTo { get; set; }
        [Display(Name = "Enq Created By"), StringLength(255)]
        public string EnqCreatedBy { get; set; }
        [Display(Name = "Enq Sent By"), StringLength(255)]
        public string EnqSentBy { get; set; }
        /// <summary>
        /// LineItems is not Required, so a missing value stays at the int default of 0.
        /// </summary>
        [Display(Name = "Line Items")]
        public int LineItems { get; set; }
        /// <summary>
        /// Dates are kept as text here. StringLength 255 only limits their length, no date format
        /// is checked, and comparing two of them compares strings rather than dates.
        /// </summary>
        [Display(Name = "Enquiry Date"), StringLength(255)]
        public string EnquiryDate { get; set; }
        [Display(Name = "End Date"), StringLength(255)]
        public string EndDate { get; set; }
        [Display(Name = "Customer"), StringLength(255)]
        public string CustomerName { get; set; }
        /// <summary>
        /// EnqPId is the only Required string in this class. RequiredAttribute rejects null, empty
        /// and whitespace-only strings because AllowEmptyStrings defaults to false.
        /// </summary>
        [Display(Name = "EnqP Id"), StringLength(255), Required]
        public string EnqPId { get; set; }
        /// <summary>
        /// Required on a non-nullable int or double never sees null, so DataAnnotations validation
        /// accepts 0. LineNo, Quantity and OrderedQuantity can all be zero and still pass.
        /// </summary>
        [Display(Name = "Line No"), Required]
        public int LineNo { get; set; }
        [Display(Name = "Customer Material Code"), StringLength(255)]
        public string CstMtrlCode { get; set; }
        [Display(Name = "Product"), StringLength(255)]
        public string Product { get; set; }
        [Display(Name = "ModelNo"), StringLength(255)]
        public string ModelNo { get; set; }
        [Display(Name = "Product Category"), StringLength(255)]
        public string PrdCtgry { get; set; }
        [Display(Name = "HSN Code"), StringLength(255)]
        public string HSNCode { get; set; }
        [Display(Name = "Brand"), StringLength(255)]
        public string Brand { get; set; }
        [Display(Name = "SKU No"), StringLength(255)]
        public string SKUNo { get; set; }
        /// <summary>
        /// The specification remark allows 1000 characters, four times the 255 used by most text
        /// fields.
        /// </summary>
        [Display(Name = "Spec / Remark"), StringLength(1000)]
        public string SpcRemark { get; set; }
        [Display(Name = "Qty"), Required]
        public double Quantity { get; set; }
        [Display(Name = "Ord. Qty"), Required]
        public double OrderedQuantity { get; set; }
        /// <summary>
        /// Received, remaining, requested and stock quantities carry no Required or Range
        /// attribute, so validation accepts any double, including negatives.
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
        /// Total and TotalWTax are stored as supplied, and nothing in this class computes them from
        /// Quantity, Price or GST.
        /// </summary>
        [Display(Name = "Total")]
        public double Total { get; set; }
        [Display(Name = "Total W Tax")]
        public double TotalWTax { get; set; }
        /// <summary>
        /// Unit has no StringLength, so its length is not checked, unlike the other short text
        /// fields.
        /// </summary>
        [Display(Name = "Unit")]
        public string Unit { get; set; }
        /// <summary>
        /// Double and double are the same System.Double type. The mixed spelling across these price
        /// fields has no effect.
        /// </summary>
        [Display(Name = "Target Price")]
        public Double Price { get; set; }
        [Display(Name = "List Price")]
        public double ListPrice { get; set; }
        [Display(Name = "Discount")]
        public Double Discount { get; set; }
        [Display(Name = "Total Price")]
        public Double TotalPrice { get; set; }
        [Display(Name = "Margin")]
        public Double Margin { get; set; }
        /// <summary>
        /// VendorId opens a Price and Discount pair that Vendor1, Vendor2 and Vendor3 repeat,
        /// giving four parallel vendor quote slots.
        /// </summary>
        [Display(Name = "Vendor"), StringLength(255)]
        public string VendorId { get; set; }
        [Display(Name = "Vendor Price")]
        public Double VendorPrice { get; set; }
        [Display(Name = "Vendor Discount")]
        public Double VendorDiscount { get; set; }
        [Display(Name = "Vendor1"), StringLength(255)]
        public string Vendor1Id { get; set; }
        [Display(Name = "Vendor1 Price")]
        public Double Vendor1Price { get; set; }
        [Display(Name = "Vendor 1 Discount")]
        public Double Vendor1Discount { get; set; }
        [Display(Name = "Vendor2"), StringLength(255)]
        public string Vendor2Id { get; set; }
        [Display(Name = "Vendor2 Price")]
        public Double Vendor2Price { get; set; }
        [Display(Name = "Vendor 2 Discount")]
        public Double Vendor2Discount { get; set; }
        [Display(Name = "Vendor3"), StringLength(255)]
        public string Vendor3Id { get; set; }
        [Display(Name = "Vendor3 Price")]
        public Double Vendor3Price { get; set; }
        [Display(Name = "Vendor 3 Discount")]
        public Double Vendor3Discount { get; set; }
        /// <summary>
        /// The quote price and discount sit alongside the vendor slots and are independent values.
        /// QuotedDate is a string here, not a DateTime.
        /// </summary>
        [Display(Name = "Quote Price")]
        public Double QuotePrice { get; set; }
        [Display(Name = "Quote Discount")]
        public Double QuoteDiscount { get; set; }
        [Display(Name = "Quoted Date"), StringLength(255)]
        public string QuotedDate { get; set; }
        [Display(Name = "Last Vendor"), StringLength(255)]
        public string LastVendorId { get; set; }
        [Display(Name = "Last Vendor Price")]
        public Double LastVendorPrice { get; set; }
        /// <summary>
        /// GST has no Range attribute, so any double is accepted.
        /// </summary>
        [Display(Name = "GST")]
        public double GST { get; set; }
        [Display(Name = "Notes"), StringLength(255)]
        public string Notes { get; set; }
        /// <summary>
        /// Free-text remarks such as these, plus the invoice numbers, allow up to 4000 characters,
        /// while the dates and names beside them stay at 255.
        /// </summary>
        [Display(Name = "Low Mar. Remarks"), StringLength(4000)]
        public string LMRemarks { get; set; }
        [Display(Name = "Pmnt Req. Remarks"), StringLength(4000)]
        public string EnqRRemarks { get; set; }
        [Display(Name = "PA Date"), StringLength(255)]
        public string PADate { get; set; }
        [Display(Name = "Enq App. Date"), StringLength(255)]
        public string EnqADate { get; set; }
        [Display(Name = "Enq Gen. Date"), StringLength(255)]
        public string EnqGDate { get; set; }
        [Display(Name = "Pmnt Req. Date"), StringLength(255)]
        public string PReqDate { get; set; }
        [Display(Name = "Status"), StringLength(255)]
        public string Status { get; set; }
        [Display(Name = "PI Upload"), StringLength(255)]
        public string PIUpload { get; set; }
        [Display(Name = "Back Stage"), StringLength(255)]
        public string BackStage { get; set; }
        [Display(Name = "Current Stage"), StringLength(255)]
        public string CurrentStage { get; set; }
        [Display(Name = "Vendor Invoice"), StringLength(4000)]
        public string VendorInvoice { get; set; }
        [Display(Name = "Req Invoice No"), StringLength(4000)]
        public string RInvoiceNo { get; set; }
        [Display(Name = "Requested By"), StringLength(255)]
        public string RequestedBy { get; set; }
        [Display(Name = "Invoice No"), StringLength(4000)]
        public string InvoiceNo { get; set; }
        [Display(Name = "Invoice Upload"), StringLength(255)]
        public string InvUpload { get; set; }
        [Display(Name = "Invoice Date"), StringLength(255)]
        public string InvUploadDate { get; set; }
        [Display(Name = "Received Date"), StringLength(255)]
        public string MRcvDate { get; set; }
        [Display(Name = "Trans/Courier"), StringLength(255)]
        public string TransCourier { get; set; }
        [Display(Name = "LR/AWB No."), StringLength(255)]
        public string LRAwbNo { get; set; }
        [Display(Name = "Bil-T"), StringLength(255)]
        public string BilT { get; set; }
        /// <summary>
        /// CourierCharges is a plain double with no Required, so an absent value reads as 0.
        /// </summary>
        [Display(Name = "Courier Charges")]
        public double CourierCharges { get; set; }
        [Display(Name = "Remarks"), StringLength(4000)]
        public string DispatchRemarks { get; set; }
        [Display(Name = "Not App. Remark"), StringLength(4000)]
        public string NotAppRemark { get; set; }
        /// <summary>
        /// ExpDelvDate has no StringLength, so unlike the other date strings its length is
        /// unbounded.
        /// </summary>
        [Display(Name = "Exp Delivery Date")]
        public string ExpDelvDate { get; set; }
        [Display(Name = "Enq Assign By"), StringLength(255)]
        public string EnqAssignBy { get; set; }
        [Display(Name = "Enq Sourced By"), StringLength(255)]
        public string EnqSourcedBy { get; set; }
        [Display(Name = "Enq Generate By"), StringLength(255)]
        public string EnqGenerateBy { get; set; }
        [Display(Name = "Enq Approved By"), StringLength(255)]
        public string EnqApprovedBy { get; set; }
        [Display(Name = "Pmnt Req. No."), StringLength(255)]
        public string PmntReqNo { get; set; }
        [Display(Name = "Regret Remark"), StringLength(4000)]
        public string RegretRemark { get; set; }
        [Display(Name = "Hold Remark"), StringLength(4000)]
        public string HoldRemark { get; set; }
        /// <summary>
        /// TAT and IndLeadTime are free text limited to 255 characters, not numeric durations.
        /// </summary>
        [Display(Name = "TAT"), StringLength(255)]
        public string TAT { get; set; }
        [Display(Name = "Lead Time"), StringLength(255)]
        public string IndLeadTime { get; set; }
    }
}
