/*
 * Describes one stored purchase-order generation line. The Table and Key attributes map it to
 * Tbl_POGenerates with a string key, and the constructor fills that key with a fresh GUID, so a
 * new instance is ready to insert without setting Id. Each row links back to a POP Id and line
 * number and carries vendor and last-vendor prices, billing and shipping details, freight and
 * packing charges, the GST split and totals, terms text, three workflow dates and audit fields.
 * The Display, StringLength and Required attributes supply form labels and validation, and Entity
 * Framework also reads the length limits when sizing columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Overrides the table name that Entity Framework would otherwise derive from the class name.
    /// </summary>
    [Table("Tbl_POGenerates")]
    public class POGenerate
    {

        /// <summary>
        /// Guid.ToString() with no format gives the 36-character hyphenated form. Every instance
        /// gets one here, including rows Entity Framework loads from the database, where the stored
        /// key then replaces it.
        /// </summary>
        public POGenerate()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }
        /// <summary>
        /// The primary key is a string and is not filled by an identity column, so the value set in
        /// the constructor is the one that gets stored.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "VPO Number")]
        [StringLength(255)]
        public string VPONumber { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255)]
        public string POId { get; set; }

        /// <summary>
        /// POPId and LineNo are the only Required members, so together they are the least a line
        /// needs to pass validation.
        /// </summary>
        [Display(Name = "POP Id")]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        /// <summary>
        /// Price, Quantity and GST are doubles, so they hold binary floating-point values and
        /// default to 0 when unset.
        /// </summary>
        [Display(Name = "Price")]
        public double Price { get; set; }

        [Display(Name = "Quantity")]
        public double Quantity { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }        

        [Display(Name = "Line No")]
        [Required]
        public int LineNo { get; set; }
        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string VendorId { get; set; }
        /// <summary>
        /// The current vendor and price sit beside the last vendor and price on the same row, so
        /// the two can be compared directly.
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
        /// This is held as a string rather than a bool, so it contains whatever text the caller
        /// stores.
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
        /// Charge, tax and total amounts are stored as independent doubles. Nothing in this class
        /// derives one from another, so keeping them consistent is up to the code that sets them.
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
        /// This shares the "Lead Time" label with LeadTime, so generated captions cannot tell the
        /// two apart.
        /// </summary>
        [Display(Name = "Lead Time")]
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
        /// Remarks and LMRemarks allow 4000 characters, while the other text fields allow 255.
        /// </summary>
        [Display(Name = "Remarks")]
        [StringLength(4000)]
        public string Remarks { get; set; }
        [Display(Name = "Low Mar. Remarks")]
        [StringLength(4000)]
        public string LMRemarks { get; set; }
        /// <summary>
        /// These dates are non-nullable, so an unset one holds DateTime.MinValue rather than null.
        /// </summary>
        [Display(Name = "PA Date")]
        public DateTime PADate { get; set; }
        [Display(Name = "PO App. Date")]
        public DateTime POADate { get; set; }
        [Display(Name ="PO Gen. Date")]
        public DateTime POGDate { get; set; }
        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// The audit fields record creation and last-modification time and user. The class assigns
        /// none of them, so they keep their defaults until set.
        /// </summary>
        [Display(Name = "Created On"), DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On"), DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }


    }
}
