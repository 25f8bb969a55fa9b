/*
 * Maps a request-invoice row to the table named in [Table], with Id as its primary key. The
 * constructor fills Id with a new GUID string so each fresh instance has a key before it is
 * stored, though a caller can still overwrite it through the setter. The audit DateTime fields
 * default to DateTime.MinValue unless set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_RequestInvoices")]
    public class RequestInvoice
    {
        public RequestInvoice()
        {
            // Guid.NewGuid().ToString() yields the 36-character hyphenated 8-4-4-4-12 form, which
            // fits the string key.
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = ("Req Invoice No"))]
        [StringLength(255)]
        [Required]
        public string RInvoiceNo { get; set; }

        [Display(Name = ("VPO No"))]
        [StringLength(255)]
        public string VPONumber { get; set; }

        [Display(Name = ("PO Id"))]
        [StringLength(255)]
        [Required]
        public string POId { get; set; }

        [Display(Name = ("POP Id"))]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        [Display(Name = ("Customer Material Code"))]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        [Display(Name = ("Product Name"))]
        [StringLength(255)]
        [Required]
        public string ProductId { get; set; }

        [Display(Name = ("Model No"))]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = ("Product Category"))]
        [StringLength(255)]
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

        /// <summary>
        /// [Required] on a double never fails by itself, since a double cannot be null; a Quantity
        /// of 0 passes this check.
        /// </summary>
        [Display(Name = ("Quantity"))]
        [Required]
        public double Quantity { get; set; }

        [Display(Name = ("Remarks"))]
        [StringLength(4000)]
        public string Remarks { get; set; }

        /// <summary>
        /// ContactNo must have an optional prefix of 0 or +91 (the latter optionally followed by
        /// one hyphen or whitespace character), then ten digits starting with 6, 7, 8 or 9. For
        /// example "+91-9876543210" and "09876543210" match, while "5876543210" fails on its first
        /// digit and "98765432101" fails on length.
        /// </summary>
        [Display(Name = ("Contact No"))]
        [StringLength(255)]
        [Required]
        [RegularExpression("^([0]|\\+91[\\-\\s]?)?[6789]\\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string ContactNo { get; set; }

        [Display(Name = ("Contact Person"))]
        [StringLength(255)]
        [Required]
        public string ContactPerson { get; set; }

        [Display(Name = ("Notes"))]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = ("Invoice Upload"))]
        [StringLength(255)]
        public string InvUpload { get; set; }

        [Display(Name = ("Status"))]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = ("Created On"))]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = ("Created By"))]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = ("Modified On"))]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = ("Modified By"))]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
