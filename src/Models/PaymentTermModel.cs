/*
 * Holds a payment term as two classes with the same properties: PaymentTermModel, bound and
 * validated in views, and PaymentTerm, the table-mapped entity. PymtTerm is the required value,
 * each string is capped at 255 characters, and the Sys fields log who created and last modified it
 * and when.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Payment Term
    /// </summary>
    public class PaymentTermModel
    {
        public string Id { get; set; }

        [Display(Name = "Payment Terms")]
        [StringLength(255)]
        [Required]
        public string PymtTerm { get; set; }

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

    [Table("Tbl_PaymentTerms")]
    public class PaymentTerm
    {
        public PaymentTerm()
        {
            // A fresh GUID string, 36 characters long, becomes the key of every newly built
            // entity.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Both limits apply during validation, and Required rejects whitespace-only text.
        /// </summary>
        [Display(Name = "Payment Terms")]
        [StringLength(255)]
        [Required]
        public string PymtTerm { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        /// <summary>
        /// This is not nullable, so without an assignment it holds DateTime.MinValue, since
        /// DefaultValue sets nothing.
        /// </summary>
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
