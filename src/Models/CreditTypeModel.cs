/*
 * Describes one credit type entry for forms and validation: the attributes give each property its
 * label and its rules, with CrdType required and all strings limited to 255 characters, plus four
 * audit fields for creation and last change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Credit Type
    /// </summary>
    public class CreditTypeModel
    {
        public string Id { get; set; }

        [Display(Name = "Credit Type")]
        [StringLength(255)]
        [Required]
        public string CrdType { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue only describes a default, so an unassigned date stays DateTime.MinValue.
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
