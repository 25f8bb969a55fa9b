/*
 * Carries one page's fields together with group fields and a page access value, with no table
 * mapping and no generated Id. Only PTitle is required. Every string is capped at 255 characters
 * except Id and PageAccess, which have no length limit.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
namespace Vendor_Zenrino.Models
{
    public class PageNameModel
    {
        /// <summary>
        /// No constructor sets it, so it is null until assigned.
        /// </summary>
        public string Id { get; set; }

        public int SeqNo { get; set; }

        [Display(Name = "Page Name")]
        [StringLength(255)]
        public string PageName { get; set; }

        [Display(Name = "Page Title")]
        [StringLength(255)]
        [Required]
        public string PTitle { get; set; }

        [Display(Name = "Group Id")]
        [StringLength(255)]
        public string GroupId { get; set; }

        [Display(Name = "Group Name")]
        [StringLength(255)]
        public string GroupName { get; set; }


        [Display(Name = "Group Title")]
        [StringLength(255)]
        public string GTitle { get; set; }

        public bool IsSubPage { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// Held as a string here, while UserPermission stores its PageAccess as a bool.
        /// </summary>
        [Display(Name = "Page Access")]
        public string PageAccess { get; set; }

        [Display(Name = "Created On")]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
}
