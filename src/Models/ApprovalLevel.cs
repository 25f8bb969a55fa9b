/*
 * Maps the Tbl_ApprovalLevels table. Each row pairs a Level1 string and a Level2 string with a
 * numeric LevelValue, and also holds a Status string and created/modified audit stamps. The
 * constructor gives every new instance its own key, so callers need not set Id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_ApprovalLevels")]
    public class ApprovalLevel
    {
        public ApprovalLevel()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Level 1")]
        [StringLength(255)]
        [Required()]
        public string Level1 { get; set; }

        /// <summary>
        /// A double is never null, so [Required] can never reject it and a LevelValue of 0 still
        /// passes validation.
        /// </summary>
        [Display(Name = "Level Value")]
        [Required()]
        public double LevelValue { get; set; }

        [Display(Name = "Level 2")]
        [StringLength(255)]
        [Required()]
        public string Level2 { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue here is only metadata, so SysCreated stays at DateTime.MinValue until code
        /// assigns it.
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
