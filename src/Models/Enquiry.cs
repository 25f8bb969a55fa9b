/*
 * Defines the entity stored in the Tbl_Enquiries table, one row per enquiry line, keyed by a
 * string Id that the constructor fills with a new GUID. Customer, addresses, product, category,
 * brand and unit are held in Id-style string columns. Dates are DateTime values. Each row holds
 * four vendor price and discount sets, a quote, status fields and system audit columns. Table and
 * Key are DataAnnotations schema attributes used for Entity Framework mapping, while Required and
 * StringLength limit what validation accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Table maps this class to Tbl_Enquiries instead of a name inferred from the class name.
    /// </summary>
    [Table("Tbl_Enquiries")]
    public class Enquiry
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string in hyphenated form, so an entity built in
        /// code has a unique key before it is saved. When a loader sets Id afterwards, the stored
        /// value replaces the generated one.
        /// </summary>
        public Enquiry()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        /// <summary>
        /// The string key has no StringLength, unlike every other short text column here.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "Enq Type"), StringLength(255), Required]
        public string EnqType { get; set; }
        [Display(Name = "Type"), StringLength(255)]
        public string Type { get; set; }
        [Display(Name = "Enq Id"), StringLength(255), Required]
        public string EnqId { get; set; }
        [Display(Name = "EnqP Id"), StringLength(255), Required]
        public string EnqPId { get; set; }
        /// <summary>
        /// Required on a non-nullable DateTime never sees null, so an unset date,
        /// DateTime.MinValue, still passes validation.
        /// </summary>
        [Display(Name = "Enquiry Date"), Required]
        public DateTime EnquiryDate { get; set; }
        [Display(Name = "End Date"), Required]
        public DateTime EndDate { get; set; }
        [Display(Name = "Customer"), StringLength(255), Required]
        public string CustomerId { get; set; }
        /// <summary>
        /// Both the billing and the shipping address references are Required, so validation rejects
        /// a null, empty or whitespace value.
        /// </summary>
        [Display(Name = "Customer Bill Add"), StringLength(255), Required]
        public string CustomerBillAdd { get; set; }
        [Display(Name = "Customer Ship Add"), StringLength(255), Required]
        public string CustomerShipAdd { get; set; }
        [Display(Name = "Line Items")]
        public int LineItems { get; set; }
        [Display(Name = "Customer Material Code"), StringLength(255)]
        public string CstMtrlCode { get; set; }
        [Display(Name = "Product Name"), StringLength(255), Required]
        public string ProductId { get; set; }
        [Display(Name = "Model No"), StringLength(255)]
        public string ModelNo { get; set; }
        [Display(Name = "Product Category"), StringLength(255), Required]
        public string PrdCtgryId { get; set; }
        [Display(Name = "HSN Code"), StringLength(255)]
        public string HSNCode { get; set; }
        [Display(Name = "Brand"), StringLength(255), Required]
        public string BrandId { get; set; }
        [Display(Name = "SKU No"), StringLength(255)]
        public string SKUNo { get; set; }
        [Display(Name = "Specification / Remark"), StringLength(1000)]
        public string SpcRemark { get; set; }
        /// <summary>
        /// A Required double is never null, so a Quantity of 0 passes validation.
        /// </summary>
        [Display(Name = "Quantity"), Required]
        public double Quantity { get; set; }
        /// <summary>
        /// UnitId is Required but has no StringLength, so only its presence is checked.
        /// </summary>
        [Display(Name = "Unit"), Required]
        public string UnitId { get; set; }
        [Display(Name = "Target Price")]
        public Double Price { get; set; }
        [Display(Name = "List Price")]
        public double ListPrice { get; set; }
        [Display(Name = "Discount")]
        public Double Discount { get; set; }

        [Display(Name = "Enq Assign To"), StringLength(255)]
        public string EnqAssignTo { get; set; }
        [Display(Name = "Enq Created By"), StringLength(255)]
        public string EnqCreatedBy { get; set; }
        [Display(Name = "Enq Sent By"), StringLength(255)]
        public string EnqSentBy { get; set; }

        /// <summary>
        /// VendorId with its price and discount is the first of four parallel vendor slots. Margin
        /// follows it, and Vendor1 through Vendor3 repeat the Id, Price and Discount triple.
        /// </summary>
        [Display(Name = "Vendor"), StringLength(255)]
        public string VendorId { get; set; }
        [Display(Name = "Vendor Price")]
        public Double VendorPrice { get; set; }
        [Display(Name = "Vendor Discount")]
        public Double VendorDiscount { get; set; }
        [Display(Name = "Margin")]
        public Double Margin { get; set; }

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
        [Display(Name = "Quote Price")]
        public Double QuotePrice { get; set; }
        [Display(Name = "Quote Discount")]
        public Double QuoteDiscount { get; set; }
        /// <summary>
        /// QuotedDate is a non-nullable DateTime without Required, so an enquiry that was never
        /// quoted holds DateTime.MinValue rather than null.
        /// </summary>
        [Display(Name = "Quoted Date")]
        public DateTime QuotedDate { get; set; }
        [Display(Name = "Last Vendor"), StringLength(255)]
        public string LastVendorId { get; set; }
        [Display(Name = "Last Vendor Price")]
        public Double LastVendorPrice { get; set; }
        [Display(Name = "GST")]
        public double GST { get; set; }

        [Display(Name = "Enq Assign By"), StringLength(255)]
        public string EnqAssignBy { get; set; }
        [Display(Name = "Enq Sourced By"), StringLength(255)]
        public string EnqSourcedBy { get; set; }
        [Display(Name = "Enq Generate By"), StringLength(255)]
        public string EnqGenerateBy { get; set; }
        [Display(Name = "Enq Approved By"), StringLength(255)]
        public string EnqApprovedBy { get; set; }
        [Display(Name = "Notes"), StringLength(255)]
        public string Notes { get; set; }
        [Display(Name = "Status"), StringLength(255)]
        public string Status { get; set; }
        /// <summary>
        /// VSStatus is a separate status column from Status, and each field holds its own value.
        /// </summary>
        [Display(Name = "VS Status"), StringLength(255)]
        public string VSStatus { get; set; }

        //System Generated Columns
        [Display(Name = "Created On"), DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }
        /// <summary>
        /// These audit columns follow Created On and are written by whatever saves the row. This
        /// class does not fill them.
        /// </summary>
        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }
        /// <summary>
        /// DefaultValueAttribute is descriptive metadata and does not assign a value, so an unset
        /// SysModified is DateTime.MinValue.
        /// </summary>
        [Display(Name = "Modified On"), DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }
        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
}
