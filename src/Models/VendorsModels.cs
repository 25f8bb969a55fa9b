/*
 * Declares two persisted entities, each bound to the table named in its Table attribute: a stock
 * entry that refers to a purchase-order line, and a purchase-order row that holds order-level and
 * line-level fields together. Each constructor assigns a new GUID string to Id, the key, so a
 * fresh object already has a unique identifier before it is added, and when rows are read back the
 * stored Id replaces it through the setter. Under Entity Framework conventions, StringLength and
 * Required also set column length and nullability. Customers, products, brands, units, vendors and
 * categories are referenced as plain strings, with no navigation properties.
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
    /// VPONumber, POId and POPId repeat order identifiers also carried by PurOrd and
    /// PurchaseOrdersModel, so a stock row is matched to an order line by string value, with no
    /// foreign key declared here.
    /// </summary>
    [Table("Tbl_InvStocks")]
    public class InvStock
    {
        /// <summary>
        /// Guid.NewGuid().ToString() gives the 36-character form of 32 hex digits in
        /// hyphen-separated groups of 8-4-4-4-12, so each new InvStock gets a distinct Id without a
        /// database round trip.
        /// </summary>
        public InvStock()
        {
            Id = System.Guid.NewGuid().ToString()??"";
        }

        /// <summary>
        /// Because the constructor already fills Id, callers do not need to supply a key before
        /// adding a new stock row.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "VPO No")]
        [StringLength(255), Required]
        public string VPONumber { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255), Required]
        public string POId { get; set; }

        [Display(Name = "POP Id")]
        [StringLength(255), Required]
        public string POPId { get; set; }

        [Display(Name = "Customer Material Code")]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        /// <summary>
        /// The caption says "Product Name" but the property holds an identifier string, and no
        /// lookup to a product happens here.
        /// </summary>
        [Display(Name = "Product Name")]
        [StringLength(255), Required]
        public string ProductId { get; set; }

        [Display(Name = "Model No")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Product Category")]
        [StringLength(255), Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255), Required]
        public string BrandId { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        public string SKUNo { get; set; }

        [Display(Name = "Specification / Remark")]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// Quantity and GST are Required doubles, so Required cannot fail on them and 0 passes,
        /// while the Required strings such as VendorInvoice, Warehouse and DelvExecutive fail when
        /// null or empty.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }
        /// <summary>
        /// Required but without StringLength, so validation checks only that a value is present,
        /// not its length.
        /// </summary>
        [Display(Name = "Unit")]
        [Required]
        public string UnitId { get; set; }

        /// <summary>
        /// Price is not Required, so a stock row can be saved with Price left at 0.
        /// </summary>
        [Display(Name = "Price")]
        public double Price { get; set; }

        [Display(Name = "GST")]
        [Required]
        public double GST { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string VendorId { get; set; }

        [Display(Name = "Vendor Invoice")]
        [StringLength(255), Required]
        public string VendorInvoice { get; set; }

        [Display(Name = "Warehouse")]
        [StringLength(255), Required]
        public string Warehouse { get; set; }

        [Display(Name = "Delv. Executive")]
        [StringLength(255), Required]
        public string DelvExecutive { get; set; }

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is descriptive metadata and assigns nothing, so SysCreated stays
        /// DateTime.MinValue until code sets it, and SysModified behaves the same way.
        /// </summary>
        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        /// <summary>
        /// SysCreator and SysModifier hold up to 255 characters of whatever string the saving code
        /// supplies.
        /// </summary>
        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Each row combines order-level fields such as POId, PONumber, dates and customer addresses
    /// with one line item's product, quantity and pricing, so an order with several lines carries
    /// its order-level values on every line's row.
    /// </summary>
    [Table("Tbl_PurOrds")]
    public class PurOrd
    {
        /// <summary>
        /// Same GUID assignment as InvStock, giving each new row its own string key before it is
        /// stored.
        /// </summary>
        public PurOrd()
        {
            Id = System.Guid.NewGuid().ToString()??"";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "PO Type")]
        [StringLength(255), Required]
        public string POType { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255), Required]
        public string POId { get; set; }

        [Display(Name = "PO Number")]
        [StringLength(255), Required]
        public string PONumber { get; set; }

        /// <summary>
        /// Dates here are DateTime, while PurchaseOrdersModel holds OrderDate and ExpDlvDate as
        /// strings, so copying values between them needs a conversion in each direction.
        /// </summary>
        [Display(Name = "Order Date")]
        [Required]
        public System.DateTime OrderDate { get; set; }

        /// <summary>
        /// Required on a DateTime cannot fail because the value is never null; an unset date is
        /// DateTime.MinValue and still passes.
        /// </summary>
        [Display(Name = "Expected Delivery Date")]
        [Required]
        public DateTime ExpDlvDate { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255), Required]
        public string CustomerId { get; set; }

        [Display(Name = "Customer Bill Add")]
        [StringLength(255), Required]
        public string CustomerBillAdd { get; set; }

        [Display(Name = "Customer Ship Add")]
        [StringLength(255), Required]
        public string CustomerShipAdd { get; set; }

        [Display(Name = "POP Id")]
        [StringLength(255), Required]
        public string POPId { get; set; }

        /// <summary>
        /// LineItems has no Required or range check, so it is a stored count and is not checked
        /// against the rows that exist.
        /// </summary>
        [Display(Name = "Line Items")]
        public int LineItems { get; set; }
        [Display(Name = "Customer Material Code")]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        [Display(Name = "Product Name")]
        [StringLength(255), Required]
        public string ProductId { get; set; }

        [Display(Name = "Model No")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Product Category")]
        [StringLength(255), Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255), Required]
        public string BrandId { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        public string SKUNo { get; set; }

        [Display(Name = "Specification / Remark")]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }

        [Display(Name = "Unit")]
        [Required]
        public string UnitId { get; set; }

        /// <summary>
        /// Price, ListPrice, Discount and VendorDiscount are independent doubles, and no selling
        /// price is derived from list price and discount in this class.
        /// </summary>
        [Display(Name = "Sel Price")]
        public double Price { get; set; }

        [Display(Name = "List Price")]
        public double ListPrice { get; set; }

        [Display(Name = "Discount")]
        public double Discount { get; set; }

        [Display(Name = "Vendor Disc")]
        public double VendorDiscount { get; set; }

        [Display(Name = "GST")]
        [Required]
        public double GST { get; set; }

        [Display(Name = "PO Assign To")]
        [StringLength(255)]
        public string POAssignTo { get; set; }

        [Display(Name = "PO Created By")]
        [StringLength(255)]
        public string POCreatedBy { get; set; }

        [Display(Name = "PO Sent By")]
        [StringLength(255)]
        public string POSentBy { get; set; }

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

        /// <summary>
        /// POFile is Required here, so a PurOrd row fails validation without it, while POFile in
        /// PurchaseOrdersModel is optional.
        /// </summary>
        [Display(Name = "PO File")]
        [StringLength(255), Required]
        public string POFile { get; set; }

        /// <summary>
        /// The assign, source, generate and approve fields are separate 255-character strings, and
        /// no order between these steps is enforced here.
        /// </summary>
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

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

        /// <summary>
        /// Status is free text of up to 255 characters with no allowed-value list.
        /// </summary>
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        /// <summary>
        /// Nothing in this class updates SysModified when other fields change; the saving code has
        /// to set it.
        /// </summary>
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
