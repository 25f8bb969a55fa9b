/*
 * Maps one row of Tbl_UserPermissions, which pairs a UserId with a PageId and a bool PageAccess
 * flag. Each new instance gets a GUID string key from the constructor, and the Sys fields keep
 * creation and change stamps.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
namespace Vendor_Zenrino.Models
{
    [Table("Tbl_UserPermissions")]
    public class UserPermission
    {
        public UserPermission()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required and at most 255 characters, which leaves room for a 36-character GUID string.
        /// </summary>
        [Display(Name = "User Id")]
        [StringLength(255)]
        [Required]
        public string UserId { get; set; }

        [Display(Name = "Page Id")]
        [StringLength(255)]
        [Required]
        public string PageId { get; set; }

        /// <summary>
        /// A bool, so it is false on a new instance until set.
        /// </summary>
        [Display(Name = "Page Access")]
        public Boolean PageAccess { get; set; }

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
