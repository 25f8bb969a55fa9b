/*
 * Carries one payment made against a PO: its VPO and PO references, the payment request number,
 * the requested and vendor amounts, and the payment mode, amount and date. It also holds an
 * optional cheque number or slip, a status and audit fields. Amount fields start at 0; the request
 * number, VPO number, both payment modes and the payment date are required.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class POPaymentModel
    {
        public string Id { get; set; }

        [Display(Name = "VPO Number")]
        [StringLength(255)]
        [Required]
        public string VPONumber { get; set; }

        [Display(Name = "POId")]
        [StringLength(255)]
        public string POId { get; set; }

        [Display(Name = "PO Number")]
        [StringLength(255)]
        public string PONumber { get; set; }

        [Display(Name = "Pmnt Req. No")]
        [StringLength(255)]
        [Required]
        public string PmntReqNo { get; set; }

        /// <summary>
        /// The explicit = 0 matches the double default, so a value that is not posted stays 0.
        /// </summary>
        [Display(Name = "Vendor Amount")]
        public double VendorAmount { get; set; } = 0;

        [Display(Name = "Request Payment Mode")]
        [StringLength(255)]
        [Required]
        public string ReqPaymentMode { get; set; }

        [Display(Name = "Req Adv Amount")]
        public double ReqAAmount { get; set; } = 0;

        /// <summary>
        /// Labelled 'Credit Value' on screen, while ReqAAmount above is labelled 'Req Adv Amount'.
        /// </summary>
        [Display(Name = "Credit Value")]
        public double ReqPDCAmount { get; set; } = 0;

        [Display(Name = "Payment Mode")]
        [StringLength(255)]
        [Required]
        public string PaymentMode { get; set; }

        [Display(Name = "Amount")]
        public double Amount { get; set; } = 0;

        /// <summary>
        /// The payment date is plain text with no date format check; only its presence is required.
        /// </summary>
        [Display(Name = "Payment Date")]
        [Required]
        public string PaymentDate { get; set; }

        [Display(Name = "No Of Days")]
        public int NoOfDays { get; set; } = 0;

        [Display(Name = "Payment Slip")]
        [StringLength(255)]
        public string PaymentSlip { get; set; }

        /// <summary>
        /// ChequeNo has no length limit, unlike the other text fields here.
        /// </summary>
        [Display(Name = "Cheque No")]
        public string ChequeNo { get; set; }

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

        /// <summary>
        /// SubmitDate is text limited to 255 characters, kept separately from PaymentDate.
        /// </summary>
        [Display(Name = "Submit Date")]
        [StringLength(255)]
        public string SubmitDate { get; set; }
    }
}
