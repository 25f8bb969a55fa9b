/*
 * Stores a packaging term through two matching classes: PackagingTermModel for views and input
 * checks, and PackagingTerm, the table-mapped entity. PkgTerm is required and, like every other
 * string here, limited to 255 characters, while the four Sys properties track creation and last
 * modification.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Packaging Term
    /// </summary>
    public class PackagingTermModel
    {
        /// <summary>
        /// There is no attribute and no constructor, so a new model leaves Id null until it is set.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Packaging Term")]
        [StringLength(255)]
        [Required]
        public string PkgTerm { get; set; }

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

    [Table("Tbl_PackagingTerms")]
    public class PackagingTerm
    {
        public PackagingTerm()
        {
            // Every construction draws a new GUID, so a freshly built entity already has a
            // distinct key before it is added to the table.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Packaging Term")]
        [StringLength(255)]
        [Required]
        public string PkgTerm { get; set; }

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
        /// Only a value that code assigns is stored, because DefaultValue does not fill this in.
        /// </summary>
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
