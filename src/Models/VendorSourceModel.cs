/*
 * Defines a vendor source as VendorSourceModel, used for form binding and validation, and
 * VendorSource, the table-mapped entity with the same fields and Id as key. VendSource must be
 * given and non-blank, every string stays within 255 characters, and the Sys properties record who
 * created and last modified the entry.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Vendor Data Direct Source
    /// </summary>
    public class VendorSourceModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Source")]
        [StringLength(255)]
        [Required]
        public string VendSource { get; set; }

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

    [Table("Tbl_VendorSources")]
    public class VendorSource
    {
        public VendorSource()
        {
            // The key is generated up front: every new instance gets its own GUID string, which is
            // overwritten by the stored Id when a row is loaded.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        /// <summary>
        /// Key makes this string the table's primary key.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Source")]
        [StringLength(255)]
        [Required]
        public string VendSource { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        /// <summary>
        /// DefaultValue only documents a default, so an unassigned value is DateTime.MinValue.
        /// </summary>
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
