/*
 * Describes a district under a state, with a required StateId and Name; it has no Table or Key
 * attribute, and Id is not generated here.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class DistrictModel
    {
        public string Id { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string StateId { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// These audit fields have no Display attribute, so a label helper falls back to the
        /// property name, for example "SysCreated".
        /// </summary>
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
