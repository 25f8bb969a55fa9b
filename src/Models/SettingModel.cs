/*
 * Mirrors Setting field for field, with the same Display, Required and StringLength rules. It has
 * no table mapping, no Key attribute and no constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.ComponentModel;


namespace Vendor_Zenrino.Models
{
    public class SettingModel
    {
        /// <summary>
        /// With no constructor it stays null until assigned, unlike Setting's Id, which starts as a
        /// new GUID string.
        /// </summary>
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
        /// Required yet without a length limit, the same as in Setting.
        /// </summary>
        [Display(Name = "Value Type")]
        [Required]
        public string ValueType { get; set; }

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
