/*
 * Carries UserPermission's fields plus Name and Checked strings, with no table mapping, key
 * attribute or constructor.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
namespace Vendor_Zenrino.Models
{
    public class UserPermissionModel
    {
        /// <summary>
        /// Null until assigned, because no constructor creates a GUID here.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "User Id")]
        [StringLength(255)]
        [Required]
        public string UserId { get; set; }

        [Display(Name = "Page Id")]
        [StringLength(255)]
        [Required]
        public string PageId { get; set; }

        /// <summary>
        /// Optional, unlike UserId and PageId, and capped at 255 characters.
        /// </summary>
        [Display(Name = "Name")]
        [StringLength(255)]
        public string Name { get; set; }

        /// <summary>
        /// Held as a string with no length limit, separate from the bool PageAccess; nothing here
        /// keeps the two in step.
        /// </summary>
        [Display(Name = "Checked")]
        public string Checked { get; set; }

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
