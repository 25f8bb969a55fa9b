/*
 * Maps one row of Tbl_Settings, which stores StgValue as text under a StgGroup and StgName,
 * alongside a ValueType string. The constructor gives each new instance a GUID string key, and the
 * four Sys fields record creation and last change.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Settings")]
    public class Setting
    {
        public Setting()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }


        [Display(Name = "Setting Group")]
        [StringLength(255)]
        [Required]
        public string StgGroup { get; set; }


        [Display(Name = "Setting Name")]
        [StringLength(255)]
        [Required]
        public string StgName { get; set; }


        /// <summary>
        /// Required but, unlike the other text fields, carries no StringLength limit.
        /// </summary>
        [Display(Name = "Value Type")]
        [Required]
        public string ValueType { get; set; }

        /// <summary>
        /// Kept as a string of at most 255 characters, regardless of the ValueType text.
        /// </summary>
        [Display(Name = "Setting Value")]
        [StringLength(255)]
        [Required]
        public string StgValue { get; set; }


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
