/*
 * Plain data holders for counts, regret remarks and dispatch input, with no logic beyond one GUID
 * constructor. QuotCountModel and POCountModel share one shape: each int count, such as OToday,
 * pairs with a double field of the same name ending in "Value", so code filling one of a pair
 * should fill the other. EnqCountModel holds only ints, and many of its O fields come as a plain
 * count plus S and N variants. EnquiryRegretRemark alone is mapped to a table;
 * PODispatchDetailModel has no [Table] or [Key] and only carries and validates input.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Every field starts at 0, and the class has eight count/value pairs in all.
    /// </summary>
    public class QuotCountModel
    {
        public int OLastYear { get; set; }
        public int OLastMonth { get; set; }
        public int OLast7Days { get; set; }
        public int OYesterday { get; set; }
        public int OToday { get; set; }
        public int OCMonth { get; set; }
        public int OCYear { get; set; }
        public int OTotal { get; set; }

        public double OLastYearValue { get; set; }
        public double OLastMonthValue { get; set; }
        public double OLast7DaysValue { get; set; }
        public double OYesterdayValue { get; set; }
        public double OTodayValue { get; set; }
        public double OCMonthValue { get; set; }
        public double OCYearValue { get; set; }
        public double OTotalValue { get; set; }
    }

    /// <summary>
    /// Field for field this matches QuotCountModel, but the two are separate types, so an instance
    /// of one cannot be passed where the other is expected.
    /// </summary>
    public class POCountModel
    {
        public int OLastYear { get; set; }
        public int OLastMonth { get; set; }
        public int OLast7Days { get; set; }
        public int OYesterday { get; set; }
        public int OToday { get; set; }
        public int OCMonth { get; set; }
        public int OCYear { get; set; }
        public int OTotal { get; set; }


        public double OLastYearValue { get; set; }
        public double OLastMonthValue { get; set; }
        public double OLast7DaysValue { get; set; }
        public double OYesterdayValue { get; set; }
        public double OTodayValue { get; set; }
        public double OCMonthValue { get; set; }
        public double OCYearValue { get; set; }
        public double OTotalValue { get; set; }
    }

    [Table("Tbl_EnquiryRegretRemarks")]
    public class EnquiryRegretRemark
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string as its key, so a row has its id before it is
        /// saved; assigning Id afterwards replaces it.
        /// </summary>
        public EnquiryRegretRemark()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "EnqPId")]
        [StringLength(255)]
        [Required]
        public string EnqPId { get; set; }

        [Display(Name = "Remark")]
        [StringLength(5000)]
        [Required]
        public string Remark { get; set; }

        /// <summary>
        /// A non-nullable bool always holds true or false, so [Required] is met even when Status
        /// was never set.
        /// </summary>
        [Display(Name = "Status")]
        [Required]
        public bool Status { get; set; }

        /// <summary>
        /// [DefaultValue] is metadata only and does not assign the property, so SysCreated holds
        /// DateTime.MinValue until code sets it; SysModified behaves the same way.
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

    /// <summary>
    /// The O windows other than OCYear and OTotal come as a plain count plus S and N variants. The
    /// P group has S and N variants only for yesterday, today and current month, with PCMonth
    /// beside its pair and no plain PYesterday or PToday.
    /// </summary>
    public class EnqCountModel
    {
        public int OLastYear { get; set; }
        public int OLastYearS { get; set; }
        public int OLastYearN { get; set; }
        public int OLastMonth { get; set; }
        public int OLastMonthS { get; set; }
        public int OLastMonthN { get; set; }
        public int OLast7Days { get; set; }
        public int OLast7DaysS { get; set; }
        public int OLast7DaysN { get; set; }
        public int OYesterday { get; set; }
        public int OYesterdayS { get; set; }
        public int OYesterdayN { get; set; }
        public int OToday { get; set; }
        public int OTodayS { get; set; }
        public int OTodayN { get; set; }
        public int OCMonth { get; set; }
        public int OCMonthS { get; set; }
        public int OCMonthN { get; set; }
        public int OCYear { get; set; }
        public int OTotal { get; set; }

        public int PLastYear { get; set; }
        public int PLastMonth { get; set; }
        public int PLast7Days { get; set; }
        public int PYesterdayS { get; set; }
        public int PYesterdayN { get; set; }
        public int PTodayS { get; set; }
        public int PTodayN { get; set; }
        public int PCMonthS { get; set; }
        public int PCMonthN { get; set; }
        public int PCMonth { get; set; }
        public int PCYear { get; set; }
        public int PTotal { get; set; }

        public int CMRegret { get; set; }
        public int CMHold { get; set; }
    }


    /// <summary>
    /// No constructor sets Id, so it stays null until assigned.
    /// </summary>
    public class PODispatchDetailModel
    {
        #region Model

        public string Id { get; set; }

        [Display(Name = "Req Invoice No")]
        [StringLength(255)]
        [Required]
        public string RInvoiceNo { get; set; }

        [Display(Name = "Invoice No")]
        [StringLength(255)]
        [Required]
        public string InvoiceNo { get; set; }

        /// <summary>
        /// The dates here are strings capped at 255 characters, so no date parsing or format check
        /// happens at this level; the same holds for StockOutDate and ExpDelvDate.
        /// </summary>
        [Display(Name = "Invoice Date")]
        [StringLength(255)]
        [Required]
        public string InvoiceDate { get; set; }

        [Display(Name = "StockOut Date")]
        [StringLength(255)]
        [Required]
        public string StockOutDate { get; set; }

        [Display(Name = "Trans/Courier")]
        [StringLength(255)]
        public string TransCourier { get; set; }

        [Display(Name = "LR/AWB No.")]
        [StringLength(255)]
        [Required]
        public string LRAwbNo { get; set; }

        [Display(Name = "Bil-T")]
        [StringLength(255)]
        [Required]
        public string BilT { get; set; }

        /// <summary>
        /// A non-nullable double always holds a number, so [Required] accepts 0.
        /// </summary>
        [Display(Name = "Courier Charges")]
        [Required]
        public double CourierCharges { get; set; }

        [Display(Name = "Remarks")]
        [StringLength(4000)]
        public string Remarks { get; set; }

        /// <summary>
        /// Unlike the other required strings in this class, ExpDelvDate has no [StringLength] cap.
        /// </summary>
        [Display(Name = "Exp Delivery Date")]
        [Required]
        public string ExpDelvDate { get; set; }

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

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

        #endregion
    }
}
