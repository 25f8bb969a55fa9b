/*
 * Maps an uploaded-invoice row to the table named in [Table], keyed by a GUID string that the
 * constructor assigns to each new instance. RInvoiceNo, InvoiceNo, InvUpload and InvoiceDate are
 * marked required. InvoiceDate is a DateTime, though, and so always holds a value,
 * DateTime.MinValue if never set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_RequestInvoiceUploads")]
    public class RequestInvoiceUpload
    {
        public RequestInvoiceUpload()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// RInvoiceNo has the same name, label and length limit as the field in RequestInvoice.
        /// </summary>
        [Display(Name = ("Req Invoice No"))]
        [StringLength(255)]
        [Required]
        public string RInvoiceNo { get; set; }

        [Display(Name = ("Invoice No"))]
        [StringLength(255)]
        [Required]
        public string InvoiceNo { get; set; }

        [Display(Name = ("Invoice Upload"))]
        [StringLength(255)]
        [Required]
        public string InvUpload { get; set; }

        [Display(Name = ("Invoice Date"))]
        [Required]
        public DateTime InvoiceDate { get; set; }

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
