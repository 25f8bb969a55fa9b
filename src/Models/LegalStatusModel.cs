/*
 * Keeps a legal status value in two classes with matching properties: LegalStatusModel for binding
 * and validating form input, and LegalStatus as the table-mapped entity keyed by Id. LglStatus
 * must be a non-blank string of at most 255 characters, Status is optional, and four audit
 * properties record creation and last modification.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Legal Status
    /// </summary>
    public class LegalStatusModel
    {
        public string Id { get; set; }

        [Display(Name = "Legal Status")]
        [StringLength(255)]
        [Required]
        public string LglStatus { get; set; }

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

    [Table("Tbl_LegalStatuses")]
    public class LegalStatus
    {
        public LegalStatus()
        {
            // Each new instance gets its own GUID string as its key at construction, and rows
            // loaded from the table have it replaced by the stored value.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required fails on null, empty or whitespace-only text.
        /// </summary>
        [Display(Name = "Legal Status")]
        [StringLength(255)]
        [Required]
        public string LglStatus { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// This is non-nullable, so an unset creation date reads as DateTime.MinValue rather than
        /// null.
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
