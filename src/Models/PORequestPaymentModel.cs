/*
 * Defines a payment request against a VPO number in two forms. PORequestPaymentModel is a form
 * model that also carries an Amount. PORequestPayment is an entity mapped to the
 * Tbl_PORequestPayments table that generates its own key. Both hold the payment type and mode,
 * material status, lead time, advance and credit values, PIUpload, priority, remark, status and
 * audit fields. They differ in what they require: the entity demands PmntReqNo and PADate, which
 * the form model leaves optional.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class PORequestPaymentModel
    {
        public string Id { get; set; }

        [Display(Name = "VPONumber")]
        [StringLength(255)]
        [Required]
        public string VPONumber { get; set; }

        [Display(Name = "Pmnt Req. No")]
        [StringLength(255)]
        public string PmntReqNo { get; set; }

        /// <summary>
        /// PADate is a non-nullable DateTime, so it holds DateTime.MinValue when not set.
        /// </summary>
        [Display(Name = "PA Date")]
        public DateTime PADate { get; set; }

        /// <summary>
        /// Amount exists only on this form model; PORequestPayment has no property for it.
        /// </summary>
        [Display(Name = "Amount")]
        [Required]
        public double Amount { get; set; }

        [Display(Name = "Payment Type")]
        [StringLength(255)]
        [Required]
        public string PaymentType { get; set; }

        [Display(Name = "No Of Days")]
        public int NoOfDays { get; set; }

        [Display(Name = "Payment Mode")]
        [StringLength(255)]
        [Required]
        public string PaymentMode { get; set; }

        [Display(Name = "Material Status")]
        [StringLength(255)]
        [Required]
        public string MaterialStatus { get; set; }

        /// <summary>
        /// LeadTime, AdvanceValue and PDCChequeValue start at 0 and are not required, so they stay
        /// 0 unless posted.
        /// </summary>
        [Display(Name = "Lead Time")]
        public int LeadTime { get; set; } = 0;

        [Display(Name = "Advance Value")]
        public double AdvanceValue { get; set; } = 0;

        [Display(Name = "Credit Value")]
        public double PDCChequeValue { get; set; } = 0;

        [Display(Name = "PI Upload")]
        [StringLength(255)]
        public string PIUpload { get; set; }

        [Display(Name = "Priority")]
        [StringLength(255)]
        [Required]
        public string Priority { get; set; }

        [Display(Name = "Remark")]
        [StringLength(5000)]
        public string Remark { get; set; }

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

    /// <summary>
    /// Entity form of the request: Table maps it to Tbl_PORequestPayments and Key marks Id as the
    /// primary key.
    /// </summary>
    [Table("Tbl_PORequestPayments")]
    public class PORequestPayment
    {
        /// <summary>
        /// Each new instance gets a fresh Guid in its 36-character hyphenated form, so a row has a
        /// key before it is saved; assigning Id afterwards replaces it.
        /// </summary>
        public PORequestPayment() { Id = Guid.NewGuid().ToString() ?? ""; }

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

        /// <summary>
        /// Required here does not reject an unset value, because a non-nullable DateTime always
        /// holds something, DateTime.MinValue by default.
        /// </summary>
        [Display(Name = "PA Date")]
        [Required]
        public DateTime PADate { get; set; }

        [Display(Name = "Payment Type")]
        [StringLength(255)]
        [Required]
        public string PaymentType { get; set; }

        [Display(Name = "No Of Days")]
        public int NoOfDays { get; set; } = 0;

        [Display(Name = "Payment Mode")]
        [StringLength(255)]
        [Required]
        public string PaymentMode { get; set; }

        [Display(Name = "Material Status")]
        [StringLength(255)]
        [Required]
        public string MaterialStatus { get; set; }

        [Display(Name = "Lead Time")]
        public int LeadTime { get; set; } = 0;

        [Display(Name = "Advance Value")]
        public double AdvanceValue { get; set; } = 0;

        [Display(Name = "Credit Value")]
        public double PDCChequeValue { get; set; } = 0;

        /// <summary>
        /// PIUpload is a string of at most 255 characters; this entity holds no file content.
        /// </summary>
        [Display(Name = "PI Upload")]
        [StringLength(255)]
        public string PIUpload { get; set; }

        [Display(Name = "Priority")]
        [StringLength(255)]
        [Required]
        public string Priority { get; set; }

        [Display(Name = "Remark")]
        [StringLength(5000)]
        public string Remark { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is descriptive metadata only; SysCreated and SysModified stay
        /// DateTime.MinValue unless code sets them.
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
