/*
 * Defines a delivery mode twice: DeliveryModeModel carries the fields for forms and validation,
 * while DeliveryMode is the table-mapped entity with the same properties plus a primary key. Both
 * require DlvrMode to be non-blank, cap every string at 255 characters and keep creation and
 * last-change audit fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Delivery Mode
    /// </summary>
    public class DeliveryModeModel
    {
        /// <summary>
        /// Plain string with no key or validation rule, so it stays null until assigned.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Delivery Mode")]
        [StringLength(255)]
        [Required]
        public string DlvrMode { get; set; }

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

    [Table("Tbl_DeliveryModes")]
    public class DeliveryMode
    {
        public DeliveryMode()
        {
            // Each new entity gets a fresh 36-character GUID string as its key, so it is keyed
            // before it is saved.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only values, and StringLength limits the
        /// text to 255 characters.
        /// </summary>
        [Display(Name = "Delivery Mode")]
        [StringLength(255)]
        [Required]
        public string DlvrMode { get; set; }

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
