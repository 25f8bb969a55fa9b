/*
 * Defines a stored company group row, mapped to the Tbl_CompanyGroups table, holding a required
 * group name, a free-text status and creator and modifier stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_CompanyGroups")]
    public class CompanyGroup
    {
        public CompanyGroup()
        {
            // Each new instance gets its own 36-character hyphenated GUID string as its key before
            // saving, and the public setter lets a loader or caller replace it.
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Group Name")]
        [StringLength(255)]
        [Required]
        public string GroupName { get; set; }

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
