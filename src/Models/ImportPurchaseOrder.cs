/*
 * Follows the same pattern for purchase order spreadsheets. ImportPurchaseOrderModel carries input
 * and leaves Id unset. ImportPurchaseOrder maps the same fields to Tbl_ImportPurchaseOrders and
 * gives itself a GUID key. PurchaseOrderExcel is required in both classes and capped at 255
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
    /// With no [Key], no [Table] and no constructor, this class is not tied to a table here, and Id
    /// stays null unless assigned.
    /// </summary>
    public class ImportPurchaseOrderModel
    {
        #region Model

        public string Id { get; set; }

        [Display(Name = "Purchase Order Excel")]
        [StringLength(255)]
        [Required]
        public string PurchaseOrderExcel { get; set; }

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

    [Table("Tbl_ImportPurchaseOrders")]
    public class ImportPurchaseOrder
    {
        /// <summary>
        /// The GUID key is set on construction, so a caller creating a row fills only the other
        /// fields. The audit dates still start at DateTime.MinValue until they are assigned.
        /// </summary>
        public ImportPurchaseOrder()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Purchase Order Excel")]
        [StringLength(255)]
        [Required]
        public string PurchaseOrderExcel { get; set; }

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
}
