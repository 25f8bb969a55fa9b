/*
 * Describes a payment initation form type through PaymentInitationFormModel, used for display and
 * validation, and PaymentInitationForm, the table-mapped entity with Id as its key. FormType is
 * required, all strings allow up to 255 characters, and the audit fields hold creation and
 * modification details.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Payment Initation Form
    /// </summary>
    public class PaymentInitationFormModel
    {
        /// <summary>
        /// This Id carries no key attribute and no generated value.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Form Type")]
        [StringLength(255)]
        [Required]
        public string FormType { get; set; }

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

    [Table("Tbl_PmtInitForm")]
    public class PaymentInitationForm
    {
        public PaymentInitationForm()
        {
            // The constructor gives each new entity its own GUID string key, and rows read from
            // the table replace it with their stored Id.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// A missing, empty or blank FormType fails validation.
        /// </summary>
        [Display(Name = "Form Type")]
        [StringLength(255)]
        [Required]
        public string FormType { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// This defaults to DateTime.MinValue when it is never assigned.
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
