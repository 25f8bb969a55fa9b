/*
 * Defines a seller panel usage value both as SellerPanelUsageModel, a form model with labels and
 * validation rules, and as SellerPanelUsage, the table-mapped entity whose key is Id. SlrPnlUsage
 * must be non-blank, no string may pass 255 characters, and four audit properties track creation
 * and last change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Seller Panel Usage
    /// </summary>
    public class SellerPanelUsageModel
    {
        /// <summary>
        /// This is only a plain string, and the model does not generate an Id.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Seller Panel Usage")]
        [StringLength(255)]
        [Required]
        public string SlrPnlUsage { get; set; }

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

    [Table("Tbl_SellerPanelUsages")]
    public class SellerPanelUsage
    {
        public SellerPanelUsage()
        {
            // Assigning a new GUID at construction means each entity object carries a key from the
            // start.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Seller Panel Usage")]
        [StringLength(255)]
        [Required]
        public string SlrPnlUsage { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// Left unassigned, this keeps DateTime.MinValue, because the attribute does not supply a
        /// value.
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
