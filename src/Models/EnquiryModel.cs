/*
 * Holds an enquiry as a flat set of properties covering enquiry ids, dates, customer and
 * addresses, product details, quantities and prices, a vendor and three numbered vendors each with
 * price and discount, quote figures, and stage, assignment and status fields. It has no [Table],
 * [Key] or constructor, so Id is null until assigned. Every number field is a double that defaults
 * to 0 when not supplied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Vendor_Zenrino.Models
{
    public class EnquiryModel
    {
        public string Id { get; set; }

        /// <summary>
        /// EnqType and Type are separate properties; only EnqType is required.
        /// </summary>
        [Display(Name = ("Enq Type"))]
        [StringLength(255)]
        [Required]
        public string EnqType { get; set; }

        [Display(Name = ("Type"))]
        [StringLength(255)]
        public string Type { get; set; }

        [Display(Name = ("Enq Id"))]
        [StringLength(255)]
        [Required]
        public string EnqId { get; set; }

        /// <summary>
        /// EnquiryDate, EndDate and QuotedDate are strings, so validation checks only presence (for
        /// the first two) and length, not that the text is a date; no ordering between them is
        /// enforced in this class.
        /// </summary>
        [Display(Name = ("Enquiry Date"))]
        [StringLength(255)]
        [Required]
        public string EnquiryDate { get; set; }

        [Display(Name = ("End Date"))]
        [StringLength(255)]
        [Required]
        public String EndDate { get; set; }

        [Display(Name = ("Customer"))]
        [StringLength(255)]
        [Required]
        public string CustomerId { get; set; }

        [Display(Name = ("Customer Bill Add"))]
        [StringLength(255)]
        [Required]
        public string CustomerBillAdd { get; set; }

        [Display(Name = ("Customer Ship Add"))]
        [StringLength(255)]
        [Required]
        public string CustomerShipAdd { get; set; }

        [Display(Name = ("EnqP Id"))]
        [StringLength(255)]
        [Required]
        public string EnqPId { get; set; }

        /// <summary>
        /// LineItems is a single string capped at 255 characters, not a collection.
        /// </summary>
        [Display(Name = ("Line Items"))]
        [StringLength(255)]
        public string LineItems { get; set; }

        [Display(Name = ("Customer Material Code"))]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        /// <summary>
        /// Display names differ from property names in places: ProductId shows as "Product Name",
        /// Price as "Target Price" and OrderedQuantity as "Ord. Qty", so search by label when
        /// tracing on-screen text back here.
        /// </summary>
        [Display(Name = ("Product Name"))]
        [StringLength(255)]
        [Required]
        public string ProductId { get; set; }

        [Display(Name = ("Model No"))]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = ("Product Category"))]
        [StringLength(255)]
        [Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = ("HSN Code"))]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = ("Brand"))]
        [StringLength(255)]
        [Required]
        public string BrandId { get; set; }

        [Display(Name = ("SKU No"))]
        [StringLength(255)]
        public string SKUNo { get; set; }

        [Display(Name = ("Specification / Remark"))]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// Quantity is a required double, which [Required] cannot reject because a double is never
        /// null, so 0 passes; OrderedQuantity below has no such attribute and also defaults to 0.
        /// </summary>
        [Display(Name = ("Quantity"))]
        [Required]
        public double Quantity { get; set; }

        [Display(Name = ("Ord. Qty"))]
        public double OrderedQuantity { get; set; }

        /// <summary>
        /// UnitId is required but, unlike most strings here, has no length limit.
        /// </summary>
        [Display(Name = ("Unit"))]
        [Required]
        public string UnitId { get; set; }

        /// <summary>
        /// Price, ListPrice and Discount are plain doubles with no range check, so negative values
        /// pass validation.
        /// </summary>
        [Display(Name = ("Target Price"))]
        public double Price { get; set; }

        [Display(Name = ("List Price"))]
        public double ListPrice { get; set; }

        [Display(Name = ("Discount"))]
        public double Discount { get; set; }

        [Display(Name = ("Enq Assign To"))]
        [StringLength(255)]
        public string EnqAssignTo { get; set; }

        [Display(Name = ("Enq Created By"))]
        [StringLength(255)]
        public string EnqCreatedBy { get; set; }

        [Display(Name = ("Enq Sent By"))]
        [StringLength(255)]
        public string EnqSentBy { get; set; }

        /// <summary>
        /// VendorId, Vendor1Id, Vendor2Id and Vendor3Id each pair with their own price and discount
        /// doubles; no rule ties one slot to another or requires any of them to be filled.
        /// </summary>
        [Display(Name = ("Vendor"))]
        [StringLength(255)]
        public string VendorId { get; set; }

        [Display(Name = ("Vendor Price"))]
        public double VendorPrice { get; set; }

        [Display(Name = ("Vendor Discount"))]
        public double VendorDiscount { get; set; }

        /// <summary>
        /// Margin is stored, not computed: this class has no code deriving it from the vendor or
        /// quote prices.
        /// </summary>
        [Display(Name = ("Margin"))]
        public double Margin { get; set; }

        [Display(Name = ("Vendor1"))]
        [StringLength(255)]
        public string Vendor1Id { get; set; }

        [Display(Name = ("Vendor1 Price"))]
        public double Vendor1Price { get; set; }

        [Display(Name = ("Vendor 1 Discount"))]
        public double Vendor1Discount { get; set; }

        [Display(Name = ("Vendor2"))]
        [StringLength(255)]
        public string Vendor2Id { get; set; }

        [Display(Name = ("Vendor2 Price"))]
        public double Vendor2Price { get; set; }

        [Display(Name = ("Vendor 2 Discount"))]
        public double Vendor2Discount { get; set; }

        [Display(Name = ("Vendor3"))]
        [StringLength(255)]
        public string Vendor3Id { get; set; }

        [Display(Name = ("Vendor3 Price"))]
        public double Vendor3Price { get; set; }

        [Display(Name = ("Vendor 3 Discount"))]
        public double Vendor3Discount { get; set; }

        [Display(Name = ("Quote Price"))]
        public double QuotePrice { get; set; }

        [Display(Name = ("Quote Discount"))]
        public double QuoteDiscount { get; set; }

        [Display(Name = ("Quoted Date"))]
        [StringLength(255)]
        public string QuotedDate { get; set; }

        [Display(Name = ("Last Vendor"))]
        [StringLength(255)]
        public string LastVendorId { get; set; }

        [Display(Name = ("Last Vendor Price"))]
        public double LastVendorPrice { get; set; }

        [Display(Name = ("GST"))]
        public double GST { get; set; }

        /// <summary>
        /// BackStage and CurrentStage, like Status and VSStatus, are free text up to 255
        /// characters; no set of allowed values is enforced.
        /// </summary>
        [Display(Name = ("Back Stage"))]
        [StringLength(255)]
        public string BackStage { get; set; }

        [Display(Name = ("Current Stage"))]
        [StringLength(255)]
        public string CurrentStage { get; set; }

        [Display(Name = ("Enq Assign By"))]
        [StringLength(255)]
        public string EnqAssignBy { get; set; }

        [Display(Name = ("Enq Sourced By"))]
        [StringLength(255)]
        public string EnqSourcedBy { get; set; }

        [Display(Name = ("Enq Generate By"))]
        [StringLength(255)]
        public string EnqGenerateBy { get; set; }

        [Display(Name = ("Enq Approved By"))]
        [StringLength(255)]
        public string EnqApprovedBy { get; set; }

        /// <summary>
        /// TAT is a string, not a number, and carries only a length limit.
        /// </summary>
        [Display(Name = ("TAT"))]
        [StringLength(255)]
        public string TAT { get; set; }

        [Display(Name = ("Notes"))]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = ("Status"))]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = ("VS Status"))]
        [StringLength(255)]
        public string VSStatus { get; set; }
    }
}
