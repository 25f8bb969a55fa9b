/*
 * A flat, form-oriented view of a quotation line. It combines enquiry header details (assignee,
 * creator, sender, customer, dates), product details of the enquiry entry and the priced quotation
 * fields. It carries no Table or Key attribute and no constructor, so Id is null until a caller
 * sets it. Dates are held as strings here while Quotation stores DateTime, so moving values
 * between the two needs parsing and formatting. The annotations still give labels and validation
 * rules, with EnqPId, LineNo and Quantity marked required.
 */
namespace Vendor_Zenrino.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System;

    public class QuotationModel
    {
        /// <summary>
        /// This property has no annotations, and with no constructor it starts as null, unlike
        /// Quotation, whose constructor creates a GUID.
        /// </summary>
        public string Id { get; set; }

        [StringLength(255), Display(Name = "Enq Id")]
        public string EnqId { get; set; }

        [StringLength(255), Display(Name = "Enq Assign To")]
        public string EnqAssignTo { get; set; }

        [StringLength(255), Display(Name = "Enq Created By")]
        public string EnqCreatedBy { get; set; }

        [StringLength(255), Display(Name = "Enq Sent By")]
        public string EnqSentBy { get; set; }

        [Display(Name = "Line Items")]
        public int LineItems { get; set; }

        /// <summary>
        /// EnquiryDate and EndDate are strings, so their format is whatever the caller writes; no
        /// date check happens here beyond the 255-character limit.
        /// </summary>
        [StringLength(255), Display(Name = "Enquiry Date")]
        public string EnquiryDate { get; set; }

        [StringLength(255), Display(Name = "End Date")]
        public string EndDate { get; set; }

        [StringLength(255), Display(Name = "Customer")]
        public string CustomerName { get; set; }

        /// <summary>
        /// Required fails validation when this is null, empty or whitespace only, matching the rule
        /// on Quotation.
        /// </summary>
        [StringLength(255), Display(Name = "EnqP Id"), Required]
        public string EnqPId { get; set; }

        [Display(Name = "Line No"), Required]
        public int LineNo { get; set; }

        [StringLength(255), Display(Name = "Customer Material Code")]
        public string CstMtrlCode { get; set; }

        [StringLength(255), Display(Name = "Product")]
        public string Product { get; set; }

        [StringLength(255), Display(Name = "ModelNo")]
        public string ModelNo { get; set; }

        [StringLength(255), Display(Name = "Product Category")]
        public string PrdCtgry { get; set; }

        [StringLength(255), Display(Name = "HSN Code")]
        public string HSNCode { get; set; }

        [StringLength(255), Display(Name = "Brand")]
        public string Brand { get; set; }

        [StringLength(255), Display(Name = "SKU No")]
        public string SKUNo { get; set; }

        [StringLength(255), Display(Name = "Specification / Remark")]
        public string SpcRemark { get; set; }

        /// <summary>
        /// Required on a double is always met since it cannot be null; a quantity of 0 or a
        /// negative number still passes, because no Range attribute is applied.
        /// </summary>
        [Display(Name = "Quantity"), Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Unlike most strings here, Unit has no StringLength, so validation sets no upper length
        /// on it.
        /// </summary>
        [Display(Name = "Unit")]
        public string Unit { get; set; }

        [Display(Name = "Price")]
        public double Price { get; set; }

        /// <summary>
        /// Discount and Margin exist only on this model; Quotation has no properties of these names
        /// to receive them.
        /// </summary>
        [Display(Name = "Discount")]
        public double Discount { get; set; }

        [Display(Name = "Margin")]
        public double Margin { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        [StringLength(255), Display(Name = "Vendor")]
        public string VendorId { get; set; }

        [Display(Name = "Vendor Price")]
        public double VendorPrice { get; set; }

        [StringLength(255), Display(Name = "Last Vendor")]
        public string LastVendorId { get; set; }

        [Display(Name = "Last Vendor Price")]
        public double LastVendorPrice { get; set; }

        [StringLength(255), Display(Name = "Enq Type")]
        public string EnqType { get; set; }

        [StringLength(255), Display(Name = "Customer Billing Address")]
        public string CustomerBillingAddress { get; set; }

        /// <summary>
        /// The Buyer properties are labelled "Consigner" here but "Buyer" on Quotation, so the same
        /// value shows under different captions depending on which class a form uses.
        /// </summary>
        [StringLength(255), Display(Name = "Consigner Billing Address")]
        public string BuyerBillingAddress { get; set; }

        [StringLength(255), Display(Name = "Is Shipping Address Same")]
        public string IsShippingAddressSame { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping Name")]
        public string BuyerShippingName { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping Address")]
        public string BuyerShippingAddress { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping City")]
        public string BuyerShippingCity { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping State")]
        public string BuyerShippingState { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping Pincode")]
        public string BuyerShippingPincode { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping Contact")]
        public string BuyerShippingContact { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping GST")]
        public string BuyerShippingGST { get; set; }

        [StringLength(255), Display(Name = "Consigner Shipping PAN")]
        public string BuyerShippingPAN { get; set; }

        [Display(Name = "P and F")]
        public double PNFAmount { get; set; }

        [Display(Name = "Freight")]
        public double FreightAmount { get; set; }

        [Display(Name = "Frt & P and F GST")]
        public double FreightPNFGST { get; set; }

        /// <summary>
        /// As on Quotation, the charge, tax and total fields are independent doubles; nothing here
        /// derives NetAmount from the others or checks that they add up.
        /// </summary>
        [Display(Name = "Total Amount")]
        public double TotalAmount { get; set; }

        [Display(Name = "CGST Amount")]
        public double CGSTAmount { get; set; }

        [Display(Name = "SGST Amount")]
        public double SGSTAmount { get; set; }

        [Display(Name = "IGST Amount")]
        public double IGSTAmount { get; set; }

        [Display(Name = "Total Amount GST")]
        public double TotalAmountGST { get; set; }

        [Display(Name = "Net Amount")]
        public double NetAmount { get; set; }

        [StringLength(255), Display(Name = "Terms and Conditions")]
        public string TACondition { get; set; }

        [StringLength(255), Display(Name = "Lead Time")]
        public string LeadTime { get; set; }

        [StringLength(255), Display(Name = "In Stock")]
        public string InStock { get; set; }

        [StringLength(255), Display(Name = "Packaging and forwarding Charges")]
        public string PackFwdCharges { get; set; }

        [StringLength(255), Display(Name = "Payment Terms")]
        public string PaymentTerms { get; set; }

        [StringLength(255), Display(Name = "FrieghtTerms")]
        public string FrieghtTerms { get; set; }

        [StringLength(255), Display(Name = "Mode Of Transport")]
        public string ModeOfTransport { get; set; }

        [StringLength(255), Display(Name = "Warranty (If Applicable)")]
        public string Warranty { get; set; }

        [StringLength(255), Display(Name = "Validity of Quot")]
        public string ValidityOfQuot { get; set; }

        [StringLength(255), Display(Name = "Misc")]
        public string Misc { get; set; }

        [StringLength(4000), Display(Name = "Remarks on Quotation")]
        public string Remarks { get; set; }

        /// <summary>
        /// Allows 4000 characters, matching the limit on Quotation's Remarks and LMRemarks.
        /// </summary>
        [StringLength(4000), Display(Name = "Low Mar. Remarks for Approval")]
        public string LMRemarks { get; set; }

        /// <summary>
        /// This is held as a string while Quotation.PADate is a DateTime, and the same applies to
        /// EnqADate and EnqGDate. An empty or badly formatted string therefore has no direct date
        /// value.
        /// </summary>
        [StringLength(255), Display(Name = "P. App Date")]
        public string PADate { get; set; }

        [StringLength(255), Display(Name = "Enq App. Date")]
        public string EnqADate { get; set; }

        [StringLength(255), Display(Name = "Enq Gen. Date")]
        public string EnqGDate { get; set; }

        /// <summary>
        /// Carries the same "Lead Time" label as LeadTime, so both captions read alike.
        /// </summary>
        [StringLength(255), Display(Name = "Lead Time")]
        public string IndLeadTime { get; set; }

        [StringLength(255), Display(Name = "Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Free-text status up to 255 characters; this model has no audit fields, so creator and
        /// modification details are not held here.
        /// </summary>
        [StringLength(255), Display(Name = "Status")]
        public string Status { get; set; }
    }
}
