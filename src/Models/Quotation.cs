/*
 * Stores one quotation line for an enquiry entry: pricing, vendor prices, billing and shipping
 * addresses, charges and tax totals, commercial terms, milestone dates and audit fields. A GUID
 * key is assigned on construction. The annotations give the table name, column limits, required
 * inputs and display labels. All monetary values are plain doubles with no calculation in the
 * class, so whatever totals a caller assigns are stored as given. Most fields match QuotationModel
 * by name, though the three milestone dates are DateTime here rather than strings.
 */
namespace Vendor_Zenrino.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System;

    [Table("Tbl_Quotations")]
    public class Quotation
    {
        /// <summary>
        /// Every new Quotation gets a fresh GUID string as Id, so two quotations built in memory
        /// share a key only if one is overwritten.
        /// </summary>
        public Quotation()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        [StringLength(255), Display(Name = "Quotation Number")]
        public string QuotationNumber { get; set; }

        [StringLength(255), Display(Name = "Enq Id")]
        public string EnqId { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings during validation, so a
        /// quotation cannot pass without this value, while EnqId above may be left empty.
        /// </summary>
        [StringLength(255), Display(Name = "EnqP Id"), Required]
        public string EnqPId { get; set; }

        [Display(Name = "Price")]
        public double Price { get; set; }

        [Display(Name = "Quantity")]
        public double Quantity { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        /// <summary>
        /// An int always holds a value, so Required is met even at 0; unless a caller sets the line
        /// number, every line reads 0.
        /// </summary>
        [Display(Name = "Line No"), Required]
        public int LineNo { get; set; }

        [StringLength(255), Display(Name = "Vendor")]
        public string VendorId { get; set; }

        /// <summary>
        /// Holds the vendor's price next to the last vendor's price below; an unset price reads 0,
        /// which cannot be told apart from a real zero.
        /// </summary>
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

        [StringLength(255), Display(Name = "Buyer Billing Address")]
        public string BuyerBillingAddress { get; set; }

        /// <summary>
        /// Kept as a string rather than a bool, so the accepted values are whatever callers write;
        /// nothing here checks them.
        /// </summary>
        [StringLength(255), Display(Name = "Is Shipping Address Same")]
        public string IsShippingAddressSame { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping Name")]
        public string BuyerShippingName { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping Address")]
        public string BuyerShippingAddress { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping City")]
        public string BuyerShippingCity { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping State")]
        public string BuyerShippingState { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping Pincode")]
        public string BuyerShippingPincode { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping Contact")]
        public string BuyerShippingContact { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping GST")]
        public string BuyerShippingGST { get; set; }

        [StringLength(255), Display(Name = "Buyer Shipping PAN")]
        public string BuyerShippingPAN { get; set; }

        [Display(Name = "P and F")]
        public double PNFAmount { get; set; }

        [Display(Name = "Freight")]
        public double FreightAmount { get; set; }

        [Display(Name = "Frt & P and F GST")]
        public double FreightPNFGST { get; set; }

        /// <summary>
        /// These totals are independent doubles: the class neither computes NetAmount from
        /// TotalAmount and the GST amounts nor checks that they agree.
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

        [StringLength(4000), Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [StringLength(4000), Display(Name = "Low Mar. Remarks")]
        public string LMRemarks { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a date never set stays DateTime.MinValue rather than null;
        /// the same holds for EnqADate, EnqGDate and the audit dates.
        /// </summary>
        [Display(Name = "PA Date")]
        public DateTime PADate { get; set; }

        [Display(Name = "Enq App. Date")]
        public DateTime EnqADate { get; set; }

        [Display(Name = "Enq Gen. Date")]
        public DateTime EnqGDate { get; set; }

        /// <summary>
        /// Shares the label "Lead Time" with LeadTime above, so forms built from Display names show
        /// two fields with the same caption.
        /// </summary>
        [StringLength(255), Display(Name = "Lead Time")]
        public string IndLeadTime { get; set; }

        [StringLength(255), Display(Name = "Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Free text up to 255 characters; the values in use are set by callers.
        /// </summary>
        [StringLength(255), Display(Name = "Status")]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Created On")]
        public DateTime SysCreated { get; set; }

        [StringLength(255), Display(Name = "Created By")]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Modified On")]
        public DateTime SysModified { get; set; }

        [StringLength(255), Display(Name = "Modified By")]
        public string SysModifier { get; set; }
    }
}
