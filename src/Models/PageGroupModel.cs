/*
 * Defines two shapes of page-group data. PageGroup maps to table Tbl_PageGroups and gets a GUID
 * string key when it is constructed. PageGroupModel has no table, key or constructor, so its Id
 * stays null until set. PageGroupModel holds two sequence numbers and both group and page names
 * and titles, where PageGroup holds one SeqNo, a Name and a GTitle. Strings in both are capped at
 * 255 characters; GTitle is required in each, while Name and Status are required only on
 * PageGroup.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class PageGroupModel
    {
        public string Id { get; set; }
        public int GSeqNo { get; set; }
        public int PSeqNo { get; set; }
        [Display(Name = "Group Name")]
        [StringLength(255)]
        public string GroupName { get; set; }
        [Display(Name = "Group Title")]
        [StringLength(255), Required]
        public string GTitle { get; set; }
        [Display(Name = "Page Name")]
        [StringLength(255)]
        public string PageName { get; set; }
        [Display(Name = "Page Title")]
        [StringLength(255)]
        public string PTitle { get; set; }
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is only metadata and does not set the property, so an unset SysCreated
        /// stays DateTime.MinValue.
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

    [Table("Tbl_PageGroups")]
    public class PageGroup
    {
        public PageGroup()
        {
            // Guid's default string form is 36 characters: 32 hex digits and four hyphens. Each
            // new instance therefore has a distinct key before any other property is set.
            Id = Convert.ToString(Guid.NewGuid()) ?? "";
        }
        [Key]
        public string Id { get; set; }
        public int SeqNo { get; set; }
        [Display(Name = "Name")]
        [StringLength(255), Required]
        public string Name { get; set; }
        [Display(Name = "Group Title")]
        [StringLength(255), Required]
        public string GTitle { get; set; }
        [Display(Name = "Status")]
        [StringLength(255), Required]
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
