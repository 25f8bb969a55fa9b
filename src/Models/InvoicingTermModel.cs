/*
 * Pairs two shapes of an invoicing term: InvoicingTermModel holds the values a form binds and
 * validates, and InvoicingTerm maps the same properties to a table with Id as its key. Only
 * InvTerms is required, Status and the audit strings may be null, and no string may exceed 255
 * characters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Invoicing Term
    /// </summary>
    public class InvoicingTermModel
    {
        /// <summary>
        /// Unlike the entity's Id, this one is never generated here.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Invoicing Term")]
        [StringLength(255)]
        [Required]
        public string InvTerms { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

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

    [Table("Tbl_InvoicingTerms")]
    public class InvoicingTerm
    {
        public InvoicingTerm()
        {
            // A new GUID in its standard hyphenated text form becomes the key as soon as the
            // object is built.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Invoicing Term")]
        [StringLength(255)]
        [Required]
        public string InvTerms { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is descriptive only, so without an assignment this holds DateTime.MinValue.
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
