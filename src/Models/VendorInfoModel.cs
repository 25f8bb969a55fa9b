/*
 * Holds a vendor's company, contact, trade and terms data with validation rules. It has no
 * constructor, so Id, LId and every string start null and the three flags start false. Eight
 * members are required: VendorCode, CompanyName, ContactPerson, Contact1, CategoryIds, BrandIds,
 * PaymentTerms and PackagingTerms. Length caps vary by field: 15 for the contact numbers and fax,
 * 255 for most names, 4000 for company name, model and terms text, and 8000 for Category and
 * Brand.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class VendorInfoModel
    {
        public string LId { get; set; }
        public string Id { get; set; }
        [Display(Name = "Vendor Code")]
        [Required]
        [StringLength(255)]
        public string VendorCode { get; set; }
        [Display(Name = "Company Name")]
        [Required]
        [StringLength(4000)]
        public string CompanyName { get; set; }
        [Display(Name = "Company Logo")]
        [StringLength(255)]
        public string CompanyLogo { get; set; }
        [Display(Name = "Contact Person")]
        [Required]
        [StringLength(255)]
        public string ContactPerson { get; set; }
        [Display(Name = "Email")]
        [StringLength(255)]
        [EmailAddress]
        public string Email { get; set; }
        /// <summary>
        /// Contact1 is required but has only a length cap, not the mobile-number pattern that
        /// ProfileModel uses, so any text of 1 to 15 non-blank characters passes.
        /// </summary>
        [Display(Name = "Contact 1")]
        [Required]
        [StringLength(15)]
        public string Contact1 { get; set; }
        [Display(Name = "Contact 2")]
        [StringLength(15)]
        public string Contact2 { get; set; }
        [Display(Name = "City")]
        [StringLength(255)]
        public string City { get; set; }
        [Display(Name = "State")]
        [StringLength(255)]
        public string State { get; set; }
        [Display(Name = "Country")]
        [StringLength(255)]
        public string Country { get; set; }
        [Display(Name = "Fax")]
        [StringLength(15)]
        public string Fax { get; set; }
        [Display(Name = "Website URL")]
        [StringLength(255)]
        public string WebsiteURL { get; set; }
        /// <summary>
        /// Category and CategoryIds share the display name Category, so validation messages for
        /// either field read the same.
        /// </summary>
        [Display(Name = "Category")]
        [StringLength(8000)]
        public string Category { get; set; }
        /// <summary>
        /// Required rejects only a null array. An empty array passes, so an empty selection still
        /// validates; the same holds for BrandIds.
        /// </summary>
        [Display(Name = "Category")]
        [Required]
        public string[] CategoryIds { get; set; }
        [Display(Name = "Brand")]
        [StringLength(8000)]
        public string Brand { get; set; }
        [Display(Name = "Brand")]
        [Required]
        public string[] BrandIds { get; set; }
        [Display(Name = "Warehouse Code")]
        [StringLength(255)]
        public string WarehouseCode { get; set; }
        [Display(Name = "Operations Model")]
        [StringLength(4000)]
        public string OperationsModel { get; set; }
        [Display(Name = "Trade Type")]
        [StringLength(4000)]
        public string TradeType { get; set; }
        [Display(Name = "Delivery Mode")]
        [StringLength(255)]
        public string DeliveryMode { get; set; }
        [Display(Name = "Legal Status")]
        [StringLength(4000)]
        public string LegalStatus { get; set; }
        /// <summary>
        /// AcceptReturns is free text with no length cap and no list of allowed values.
        /// </summary>
        [Display(Name = "Accept Returns")]
        public string AcceptReturns { get; set; }
        [Display(Name = "Payment Terms")]
        [Required]
        [StringLength(4000)]
        public string PaymentTerms { get; set; }
        [Display(Name = "Packaging Terms")]
        [Required]
        [StringLength(4000)]
        public string PackagingTerms { get; set; }
        [Display(Name = "Invoicing Terms")]
        [StringLength(4000)]
        public string InvoicingTerms { get; set; }
        [Display(Name = "Seller Panel Usage")]
        [StringLength(4000)]
        public string SellerPanelUsage { get; set; }
        [Display(Name = "Vendor Source")]
        [StringLength(4000)]
        public string VendorSource { get; set; }
        /// <summary>
        /// Agreement, IsActive and Approved are non-nullable bools, so an unset flag reads false
        /// rather than null.
        /// </summary>
        [Display(Name = "Agreement")]
        public Boolean Agreement { get; set; }
        [Display(Name = "Active")]
        public Boolean IsActive { get; set; }
        [Display(Name = "Approved")]
        public Boolean Approved { get; set; }
        /// <summary>
        /// DefaultValue is descriptive metadata only; SysCreated stays DateTime.MinValue until it
        /// is assigned.
        /// </summary>
        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }
        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }
        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
