/*
 * Maps one row of Tbl_PageNames, and the constructor gives each new instance a GUID string key.
 * Name, PTitle and Status are required and limited to 255 characters. SeqNo and IsSubPage are
 * plain values with no validation, and GroupId is optional text. The Sys fields record who created
 * and last changed the row and when.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_PageNames")]
    public class PageName
    {
        public PageName()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }

        /// <summary>
        /// An int, so it is 0 until set.
        /// </summary>
        public int SeqNo { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Page Title")]
        [StringLength(255)]
        [Required]
        public string PTitle { get; set; }

        [Display(Name = "Group Id")]
        [StringLength(255)]
        public string GroupId { get; set; }

        /// <summary>
        /// A bool, so a new page holds false until set.
        /// </summary>
        public bool IsSubPage { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        [Required]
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
