/*
 * Defines the data shapes for purchase orders, SKUs, PO payments, vendor stock, product brands,
 * states, product Excel uploads and vendor dashboard counts, with DataAnnotations attributes
 * supplying display labels and validation limits. They come in two kinds. SKU, POPayment,
 * VendorStock and ProductBrand carry Table and Key attributes and give themselves a fresh GUID
 * string Id when constructed. The plain *Model classes repeat most of the same fields without
 * those attributes or a constructor, so their Id stays null until something assigns it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Holds a purchase order header and one line item's product, pricing and workflow fields in
    /// one flat object, with no Table or Key attribute. Dates, GST and line items are all strings
    /// here, so validation checks only presence and length, never format or numeric value.
    /// </summary>
    public class PurOrdModel
    {
        /// <summary>
        /// Has no attributes and no constructor sets it, so it is null on a new instance and is not
        /// required by validation.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "PO Type")]
        [StringLength(255)]
        [Required]
        public string POType { get; set; }

        [Display(Name = "PO Number")]
        [StringLength(255)]
        [Required]
        public string PONumber { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255)]
        [Required]
        public string POId { get; set; }

        /// <summary>
        /// Stored as a string, so a value such as "tomorrow" passes both Required and
        /// StringLength(255); parsing it as a date is left to whoever reads it.
        /// </summary>
        [Display(Name = "Order Date")]
        [StringLength(255)]
        [Required]
        public string OrderDate { get; set; }

        [Display(Name = "Delivery Date")]
        [StringLength(255)]
        [Required]
        public string ExpDlvDate { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        [Required]
        public string CustomerId { get; set; }

        [Display(Name = "Customer Bill Add")]
        [StringLength(255)]
        [Required]
        public string CustomerBillAdd { get; set; }

        [Display(Name = "Customer Ship Add")]
        [StringLength(255)]
        [Required]
        public string CustomerShipAdd { get; set; }

        [Display(Name = "POP Id")]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        /// <summary>
        /// Is a single string capped at 255 characters, not a collection, so any list of items must
        /// fit into that one value.
        /// </summary>
        [Display(Name = "Line Items")]
        [StringLength(255)]
        public string LineItems { get; set; }

        [Display(Name = "Customer Material Code")]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        [Display(Name = "Product Name")]
        [StringLength(255)]
        [Required]
        public string ProductId { get; set; }

        [Display(Name = "Model No")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Product Category")]
        [StringLength(255)]
        [Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        [Required]
        public string BrandId { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        public string SKUNo { get; set; }

        /// <summary>
        /// Allows 1000 characters, unlike the 255-character limit on the other text fields of this
        /// class.
        /// </summary>
        [Display(Name = "Specification / Remark")]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// RequiredAttribute rejects only null, and a Double is never null, so a quantity of 0
        /// passes this attribute check.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public Double Quantity { get; set; }

        /// <summary>
        /// Not required and not range-checked; it reads 0 when nothing assigns it.
        /// </summary>
        [Display(Name = "Ord. Qty")]
        public Double OrderedQuantity { get; set; }

        [Display(Name = "Unit")]
        [Required]
        public string UnitId { get; set; }

        /// <summary>
        /// None of the price and discount Doubles carry a Range attribute, so negative or zero
        /// values pass these annotations.
        /// </summary>
        [Display(Name = "Sel Price")]
        public Double Price { get; set; }

        [Display(Name = "List Price")]
        public Double ListPrice { get; set; }

        [Display(Name = "Discount")]
        public Double Discount { get; set; }

        [Display(Name = "Vendor Disc")]
        public Double VendorDiscount { get; set; }

        /// <summary>
        /// A string here, whereas VendorStock and VendorStockModel store GST as a Double
        /// percentage, so moving a value between them needs a conversion.
        /// </summary>
        [Display(Name = "GST")]
        public string GST { get; set; }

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
        public Double VendorPrice { get; set; }

        [Display(Name = "Last Vendor")]
        [StringLength(255)]
        public string LastVendorId { get; set; }

        [Display(Name = "Last Vendor Price")]
        public Double LastVendorPrice { get; set; }

        [Display(Name = "Back Stage")]
        [StringLength(255)]
        public string BackStage { get; set; }

        [Display(Name = "Current Stage")]
        [StringLength(255)]
        public string CurrentStage { get; set; }

        /// <summary>
        /// Required, while POFileU below shows the same "PO File" label but is optional; the two
        /// stay separate properties even though a form would label both alike.
        /// </summary>
        [Display(Name = "PO File")]
        [StringLength(255)]
        [Required]
        public string POFile { get; set; }

        [Display(Name = "PO File")]
        [StringLength(255)]
        public string POFileU { get; set; }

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

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }
    }
    /// <summary>
    /// Maps to the Tbl_SKUs table through the Schema.Table attribute, with Id as the key. Only the
    /// SKU number is required.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("Tbl_SKUs")]
    public class SKU
    {
        /// <summary>
        /// Guid.NewGuid().ToString() always yields a 36-character hyphenated string and never null,
        /// so the ?? "" fallback does not take effect. An Id set later, by an object initializer or
        /// by loading stored data, replaces the generated one.
        /// </summary>
        public SKU()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        /// <summary>
        /// The key is a string, not a database-generated number, which is why the constructor fills
        /// it in before the object is saved.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        [Required]
        public string SKUNo { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValueAttribute is metadata only and does not assign the property, so SysCreated
        /// stays DateTime.MinValue until code sets it. The same holds for SysModified and for every
        /// other Sys date in this file.
        /// </summary>
        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Mirrors SKU field for field but has no Table or Key attribute and no constructor, so its Id
    /// starts as null rather than a generated GUID.
    /// </summary>
    public class SKUModel
    {
        public string Id { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        [Required]
        public string SKUNo { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
    /// <summary>
    /// Maps to the Tbl_POPayments table and records one payment against a PO number and a payment
    /// request number, with a GUID string key set in the constructor.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("Tbl_POPayments")]
    public class POPayment
    {
        /// <summary>
        /// Assigns a new GUID string Id in the same way as the other entity constructors; the ?? ""
        /// fallback does not take effect because ToString() here never returns null.
        /// </summary>
        public POPayment()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "VPONumber")]
        [StringLength(255)]
        [Required]
        public string VPONumber { get; set; }

        [Display(Name = "Pmnt Req. No")]
        [StringLength(255)]
        [Required]
        public string PmntReqNo { get; set; }

        [Display(Name = "Payment Mode")]
        [StringLength(255)]
        [Required]
        public string PaymentMode { get; set; }

        /// <summary>
        /// Not required and not range-checked, so it reads 0 when unset and negative amounts pass
        /// these annotations.
        /// </summary>
        [Display(Name = "Amount")]
        public Double Amount { get; set; }

        /// <summary>
        /// Required cannot fail on a non-nullable DateTime, so an unset value of DateTime.MinValue
        /// passes this attribute.
        /// </summary>
        [Display(Name = "Payment Date")]
        [Required]
        public DateTime PaymentDate { get; set; }

        /// <summary>
        /// Plain int with no range limit; it is 0 when not assigned.
        /// </summary>
        [Display(Name = "No Of Days")]
        public int NoOfDays { get; set; }

        [Display(Name = "Payment Slip")]
        [StringLength(255)]
        [Required]
        public string PaymentSlip { get; set; }

        /// <summary>
        /// Unlike the other strings in this class, it has no StringLength, so its length is not
        /// limited by annotations.
        /// </summary>
        [Display(Name = "Cheque No")]
        public string ChequeNo { get; set; }

        /// <summary>
        /// Allows up to 5000 characters, the widest text limit in this file.
        /// </summary>
        [Display(Name = "Remark")]
        [StringLength(5000)]
        public string Remark { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Integer tallies with no annotations. Each starts at 0, so a count that is never filled reads
    /// the same as a real count of zero.
    /// </summary>
    public class VendorCountModel
    {
        public int Today { get; set; }
        public int Yesterday { get; set; }
        public int CMonth { get; set; }
        public int CYear { get; set; }
        public int NoOfProducts { get; set; }
        public int NoOfBrands { get; set; }
        public int NoOfPOs { get; set; }
        public int NoOfInvs { get; set; }
    }
    /// <summary>
    /// Carries the same fields as VendorStock plus CompanyName, which the entity does not have. Its
    /// Id is null until assigned because it has no constructor.
    /// </summary>
    public class VendorStockModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Company Name")]
        [StringLength(255)]
        [Required]
        public string CompanyName { get; set; }

        /// <summary>
        /// Required SKU text, stored as a plain string here rather than as a reference to the SKU
        /// class.
        /// </summary>
        [Display(Name = "SKU")]
        [StringLength(255)]
        [Required]
        public string SKU { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Description ")]
        [StringLength(255)]
        [Required]
        public string Description { get; set; }

        [Display(Name = "Category")]
        [StringLength(255)]
        public string Category { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }

        [Display(Name = "Unit of Measure")]
        [StringLength(255)]
        [Required]
        public string UOM { get; set; }

        [Display(Name = "Transfer Price")]
        [Required]
        public Double TransferPrice { get; set; }

        [Display(Name = "MRP List Price")]
        [Required]
        public Double MRP { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        [Required]
        public string HSN { get; set; }

        /// <summary>
        /// A Double percentage here, unlike the string GST in PurOrdModel.
        /// </summary>
        [Display(Name = "GST(%)")]
        [Required]
        public Double GST { get; set; }

        [Display(Name = "Inventory")]
        [StringLength(255)]
        public string Inventory { get; set; }

        /// <summary>
        /// Nullable, so a missing lead time is stored as null and stays distinct from a lead time
        /// of 0 days.
        /// </summary>
        [Display(Name = "Lead Time(days)")]
        public int? LeadTime { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        [Required]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Maps to the Tbl_VendorStocks table with a GUID string key set in the constructor. It omits
    /// CompanyName, so that field in VendorStockModel has no column here.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("Tbl_VendorStocks")]
    public class VendorStock
    {
        /// <summary>
        /// Generates the Id at construction in the same way as the other entity classes in this
        /// file.
        /// </summary>
        public VendorStock()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "SKU")]
        [StringLength(255)]
        [Required]
        public string SKU { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Description ")]
        [StringLength(255)]
        [Required]
        public string Description { get; set; }

        [Display(Name = "Category")]
        [StringLength(255)]
        public string Category { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }

        [Display(Name = "Unit of Measure")]
        [StringLength(255)]
        [Required]
        public string UOM { get; set; }

        /// <summary>
        /// Required on Double only rules out null, which a Double cannot be, so prices of 0 pass;
        /// the same applies to MRP and GST below.
        /// </summary>
        [Display(Name = "Transfer Price")]
        [Required]
        public Double TransferPrice { get; set; }

        [Display(Name = "MRP List Price")]
        [Required]
        public Double MRP { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        [Required]
        public string HSN { get; set; }

        [Display(Name = "GST(%)")]
        [Required]
        public Double GST { get; set; }

        [Display(Name = "Inventory")]
        [StringLength(255)]
        public string Inventory { get; set; }

        [Display(Name = "Lead Time(days)")]
        public int? LeadTime { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        [Required]
        public string Status { get; set; }
        //System Fields
        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// View-side counterpart of ProductBrand with the same fields but no key attribute or Id
    /// generation.
    /// </summary>
    public class ProductBrandModel
    {
        public string Id { get; set; }

        [Display(Name = "Name")] 
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
    /// <summary>
    /// Maps to the Tbl_ProductBrands table. Name is the only required field apart from the key, and
    /// the constructor assigns a GUID string Id.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("Tbl_ProductBrands")]
    public class ProductBrand
    {
        /// <summary>
        /// Fills Id with a new GUID string so the brand has a key before it is stored.
        /// </summary>
        public ProductBrand()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Name")] 
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Requires a country, region and state name. The Sys fields here have no Display attribute, so
    /// any label generated for them falls back to the property name.
    /// </summary>
    public class StateModel
    {
        public string Id { get; set; }

        /// <summary>
        /// Holds a country identifier as a string; nothing in this class checks it against any
        /// other record.
        /// </summary>
        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string CountryId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Describes one product Excel upload entry, with PrdExcel as its only required field.
    /// UploadDate is a string, so, like the PurOrdModel dates, it is checked only for length.
    /// </summary>
    public class ProductExcelModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        public string VendorCode { get; set; }

        [Display(Name = "Vendor Name")]
        [StringLength(255)]
        public string VendorName { get; set; }

        [Display(Name = "Company")]
        [StringLength(255)]
        public string Company { get; set; }

        /// <summary>
        /// Required string limited to 255 characters; the class only checks that it is present and
        /// within that length.
        /// </summary>
        [Display(Name = "Product Excel")]
        [StringLength(255)]
        [Required]
        public string PrdExcel { get; set; }

        [Display(Name = "Upload Date")]
        [StringLength(255)]
        public string UploadDate { get; set; }

        [Display(Name = "Remark")]
        [StringLength(255)]
        public string Remark { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [System.ComponentModel.DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
