/*
 * Mirrors RequestInvoiceUpload for validation and display, without table attributes or a
 * constructor, so Id stays null until assigned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class RequestInvoiceUploadModel
    {
        public string Id { get; set; }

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

        /// <summary>
        /// InvoiceDate is a string here but a DateTime in RequestInvoiceUpload, so copying between
        /// them needs a parse or format step. As a string it accepts any text of up to 255
        /// characters, and [Required] rejects only null, empty or whitespace-only values.
        /// </summary>
        [Display(Name = ("Invoice Date"))]
        [StringLength(255)]
        [Required]
        public string InvoiceDate { get; set; }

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
