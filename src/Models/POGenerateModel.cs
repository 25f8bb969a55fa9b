/*
 * Flattens a purchase order, one of its product lines and that line's generation details into a
 * single object for views and form posts, with no table mapping or key. Header fields come first:
 * PO number, assignee, creator, sender, line count, order and delivery dates and customer. Product
 * data for the line follows (material code, model, category, HSN code, brand, SKU, quantity, unit,
 * price, discount), then copies of the POGenerate fields under the same names. Dates are strings
 * here rather than DateTime, so moving them to or from POGenerate needs explicit conversion, while
 * the other shared members have matching types.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// There is no constructor, so Id stays null until it is set, unlike POGenerate, which creates
    /// a GUID.
    /// </summary>
    public class POGenerateModel
    {
        /// <summary>
        /// Id has no Display or StringLength attribute, so it is neither labelled nor
        /// length-checked.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// POGenerate has VPONumber but no PONumber, so this value has no same-named member to copy
        /// into.
        /// </summary>
        [Display(Name = "PO Number")]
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
        /// <summary>
        /// This is the order's line count as an Int32, so it defaults to 0 when not bound.
        /// </summary>
        [Display(Name = "Line Items")]
        public Int32 LineItems { get; set; }
        /// <summary>
        /// Order and expected delivery dates are plain strings limited to 255 characters, so
        /// binding does no date parsing or date validation.
        /// </summary>
        [Display(Name = "Order Date")]
        [StringLength(255)]
        public string OrderDate { get; set; }
        [Display(Name = "Expected Delivery Date")]
        [StringLength(255)]
        public string ExpDlvDate { get; set; }
        [Display(Name = "Customer")]
        [StringLength(255)]
        public string CustomerName { get; set; }


        /// <summary>
        /// As on POGenerate, this is Required, so a post without a POP Id fails model validation.
        /// </summary>
        [Display(Name = "POP Id")]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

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
        [Display(Name = "Specification / Remark")]
        [StringLength(255)]
        public string SpcRemark { get; set; }
        /// <summary>
        /// Quantity is Required here, while Quantity on POGenerate has no Required attribute.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }
        /// <summary>
        /// Unit carries only a Display attribute, so its length is not checked.
        /// </summary>
        [Display(Name = "Unit")]
        public string Unit { get; set; }

        [Display(Name = "Price")]
        public double Price { get; set; }

        /// <summary>
        /// Discount, EnqId and the product fields above exist only on this model; POGenerate has no
        /// members to hold them.
        /// </summary>
        [Display(Name = "Discount")]
        public double Discount { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        [Display(Name = "Enq. Id")]
        [StringLength(255)]
        public string EnqId { get; set; }
        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string VendorId { get; set; }
        /// <summary>
        /// Vendor and last-vendor prices mirror POGenerate, so both can be shown side by side.
        /// </summary>
        [Display(Name = "Vendor Price")]
        public double VendorPrice { get; set; }
        [Display(Name = "Last Vendor")]
        [StringLength(255)]
        public string LastVendorId { get; set; }
        [Display(Name = "Last Vendor Price")]
        public double LastVendorPrice { get; set; }
        [Display(Name = "PO Type")]
        [StringLength(255)]
        public string POType { get; set; }
        [Display(Name = "Vendor Billing Address")]
        [StringLength(255)]
        public string VendorBillingAddress { get; set; }
        [Display(Name = "Buyer Billing Address")]
        [StringLength(255)]
        public string BuyerBillingAddress { get; set; }
        /// <summary>
        /// This is a string, as on POGenerate, so the view and storage share the same text value.
        /// </summary>
        [Display(Name = "Is Shipping Address Same")]
        [StringLength(255)]
        public string IsShippingAddressSame { get; set; }
        [Display(Name = "Buyer Shipping Name")]
        [StringLength(255)]
        public string BuyerShippingName { get; set; }
        [Display(Name = "Buyer Shipping Address")]
        [StringLength(255)]
        public string BuyerShippingAddress { get; set; }
        [Display(Name = "Buyer Shipping City")]
        [StringLength(255)]
        public string BuyerShippingCity { get; set; }

        [Display(Name = "Buyer Shipping State")]
        [StringLength(255)]
        public string BuyerShippingState { get; set; }
        [Display(Name = "Buyer Shipping Pincode")]
        [StringLength(255)]
        public string BuyerShippingPincode { get; set; }
        [Display(Name = "Buyer Shipping Contact")]
        [StringLength(255)]
        public string BuyerShippingContact { get; set; }
        [Display(Name = "Buyer Shipping GST")]
        [StringLength(255)]
        public string BuyerShippingGST { get; set; }
        [Display(Name = "Buyer Shipping PAN")]
        [StringLength(255)]
        public string BuyerShippingPAN { get; set; }
        /// <summary>
        /// Amounts are doubles with the same names and types as on POGenerate, so they can be
        /// assigned across directly. Nothing here computes totals from the line price or quantity.
        /// </summary>
        [Display(Name = "P and F")]
        public double PNFAmount { get; set; }
        [Display(Name = "Freight")]
        public double FreightAmount { get; set; }
        [Display(Name = "Frt & P and F GST")]
        public double FreightPNFGST { get; set; }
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
        [Display(Name = "Terms and Conditions")]
        [StringLength(255)]
        public string TACondition { get; set; }
        [Display(Name = "Lead Time")]
        [StringLength(255)]
        public string LeadTime { get; set; }

        /// <summary>
        /// This is labelled "Lead Time" like LeadTime above, so both show the same caption.
        /// </summary>
        [Display(Name ="Lead Time")]
        [StringLength(255)]
        public string IndLeadTime { get; set; }

        [Display(Name = "In Stock")]
        [StringLength(255)]
        public string InStock { get; set; }
        [Display(Name = "Packaging and forwarding Charges")]
        [StringLength(255)]
        public string PackFwdCharges { get; set; }
        [Display(Name = "Payment Terms")]
        [StringLength(255)]
        public string PaymentTerms { get; set; }
        [Display(Name = "FrieghtTerms")]
        [StringLength(255)]
        public string FrieghtTerms { get; set; }
        [Display(Name = "Mode Of Transport")]
        [StringLength(255)]
        public string ModeOfTransport { get; set; }
        [Display(Name = "Warranty (If Applicable)")]
        [StringLength(255)]
        public string Warranty { get; set; }
        [Display(Name = "Validity of PO")]
        [StringLength(255)]
        public string ValidityOfPO { get; set; }
        [Display(Name = "Misc")]
        [StringLength(255)]
        public string Misc { get; set; }
        /// <summary>
        /// Remarks and LMRemarks keep POGenerate's 4000-character limit but have longer labels than
        /// the stored entity's.
        /// </summary>
        [Display(Name = "Remarks on Purchase Order")]
        [StringLength(4000)]
        public string Remarks { get; set; }
        [Display(Name = "Low Mar. Remarks for Approval")]
        [StringLength(4000)]
        public string LMRemarks { get; set; }
        /// <summary>
        /// These three dates are 255-character strings, while POGenerate stores them as DateTime.
        /// An empty or unparsable string has no DateTime value to map to.
        /// </summary>
        [Display(Name = "P. App Date")]
        [StringLength(255)]
        public string PADate { get; set; }
        [Display(Name = "PO App. Date")]
        [StringLength(255)]
        public string POADate { get; set; }
        [Display(Name = "PO Gen. Date")]
        [StringLength(255)]
        public string POGDate { get; set; }
        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }
        /// <summary>
        /// Status is free text, and no set of allowed values is enforced here.
        /// </summary>
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

    }
}
