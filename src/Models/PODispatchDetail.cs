/*
 * Describes one dispatch record for a purchase order: the invoice number, the stock-out and
 * expected delivery dates, the courier and its charges. A fresh GUID key is set in the
 * constructor. The annotations limit string lengths, mark required inputs and label fields. Status
 * here is free text rather than a bool flag.
 */
namespace Vendor_Zenrino.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System;

    [Table("Tbl_PODispatchDetails")]
    public class PODispatchDetail
    {
        /// <summary>
        /// Assigns a new GUID string as the key on construction; a row read back from the database
        /// gets its stored Id instead.
        /// </summary>
        public PODispatchDetail()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        [StringLength(255), Display(Name = "Req Invoice No"), Required]
        public string RInvoiceNo { get; set; }

        /// <summary>
        /// As a non-nullable DateTime this always holds a value, so Required cannot catch it being
        /// left unset; an unset date stays DateTime.MinValue, and the same holds for ExpDelvDate.
        /// </summary>
        [Display(Name = "StockOut Date"), Required]
        public DateTime StockOutDate { get; set; }

        [StringLength(255), Display(Name = "Trans/Courier")]
        public string TransCourier { get; set; }

        [StringLength(255), Display(Name = "LR/AWB No."), Required]
        public string LRAwbNo { get; set; }

        [StringLength(255), Display(Name = "Bil-T"), Required]
        public string BilT { get; set; }

        [Display(Name = "Courier Charges"), Required]
        public double CourierCharges { get; set; }

        [StringLength(4000), Display(Name = "Remarks")]
        public string Remarks { get; set; }

        [Display(Name = "Exp Delivery Date"), Required]
        public DateTime ExpDelvDate { get; set; }

        [StringLength(255), Display(Name = "Notes")]
        public string Notes { get; set; }

        [StringLength(255), Display(Name = "Status")]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Created On")]
        public DateTime SysCreated { get; set; }

        [StringLength(255), Display(Name = "Created By")]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Modified On")]
        public DateTime SysModified { get; set; }

        [StringLength(255), Display(Name = "Modified By")]
        public string SysModifier { get; set; }
    }
}
