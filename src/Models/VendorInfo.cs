/*
 * Entity Framework entity for Tbl_VendorInfos, holding one vendor's company, contact, location,
 * commercial terms and approval flags. Data annotations set column widths and drive validation.
 * The constructor assigns the GUID key, and the bool flags start false on every new instance.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_VendorInfos")]
    public class VendorInfo
    {
        public VendorInfo()
        {
            // A fresh GUID string key per instance, so a vendor can be added without first setting
            // Id.
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// LId carries no attributes, so it is neither validated nor length-limited.
        /// </summary>
        public string LId { get; set; }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        public string VendorCode { get; set; }

        /// <summary>
        /// Company name allows up to 4000 characters, far wider than the 255 used for most text
        /// fields here.
        /// </summary>
        [Display(Name = "Company Name")]
        [StringLength(4000)]
        [Required]
        public string CompanyName { get; set; }

        [Display(Name = "Company Logo")]
        [StringLength(255)]
        public string CompanyLogo { get; set; }

        [Display(Name = "Contact Person")]
        [StringLength(255)]
        [Required]
        public string ContactPerson { get; set; }

        /// <summary>
        /// EmailAddress rejects malformed addresses but lets null through, so Email stays optional.
        /// </summary>
        [Display(Name = "Email")]
        [StringLength(255)]
        [EmailAddress]
        public string Email { get; set; }

        /// <summary>
        /// Contact numbers are capped at 15 characters and, unlike WarehouseModel, carry no number
        /// pattern.
        /// </summary>
        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [Required]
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
        /// Category and Brand accept up to 8000 characters each, the widest limits in this entity.
        /// </summary>
        [Display(Name = "Category")]
        [StringLength(8000)]
        public string Category { get; set; }

        [Display(Name = "Brand")]
        [StringLength(8000)]
        public string Brand { get; set; }

        [Display(Name = "Warehouse Code")]
        [StringLength(255)]
        public string WarehouseCode { get; set; }

        [Display(Name = "Operations Model")]
        [StringLength(255)]
        public string OperationsModel { get; set; }

        [Display(Name = "Trade Type")]
        [StringLength(255)]
        public string TradeType { get; set; }

        [Display(Name = "Delivery Mode")]
        [StringLength(255)]
        public string DeliveryMode { get; set; }

        [Display(Name = "Legal Status")]
        [StringLength(255)]
        public string LegalStatus { get; set; }

        /// <summary>
        /// Required on a non-nullable bool checks only for null, so false passes validation; the
        /// property defaults to false.
        /// </summary>
        [Display(Name = "Accept Returns")]
        [Required]
        public bool AcceptReturns { get; set; }

        [Display(Name = "Payment Terms")]
        [StringLength(4000)]
        public string PaymentTerms { get; set; }

        [Display(Name = "Packaging Terms")]
        [StringLength(4000)]
        public string PackagingTerms { get; set; }

        [Display(Name = "Invoicing Terms")]
        [StringLength(4000)]
        public string InvoicingTerms { get; set; }

        [Display(Name = "Seller Panel Usage")]
        [StringLength(4000)]
        public string SellerPanelUsage { get; set; }

        [Display(Name = "Vendor Source")]
        [StringLength(255)]
        public string VendorSource { get; set; }

        /// <summary>
        /// Agreement likewise passes Required when false, so validation alone does not demand that
        /// it be true.
        /// </summary>
        [Display(Name = "Agreement")]
        [Required]
        public bool Agreement { get; set; }

        /// <summary>
        /// IsActive and Approved start false on a new vendor and carry no validation.
        /// </summary>
        [Display(Name = "Active")]
        public bool IsActive { get; set; }

        [Display(Name = "Approved")]
        public bool Approved { get; set; }

        /// <summary>
        /// Unassigned audit timestamps hold DateTime.MinValue, since DateTime is a value type.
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
