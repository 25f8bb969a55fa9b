/*
 * Carries the same customer fields as Customer under some different labels ("Nature", "Turnover
 * (Cr)", "KAM"), but it has no Table, Key or constructor, so nothing here maps it to a table and
 * Id stays null until set. It also adds CreatedOn as text beside the SysCreated timestamp.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class CustomerModel
    {
        /// <summary>
        /// Unlike the entity, Id is not generated here, so a new instance has a null Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// As in the entity, Required cannot flag an unset int, so 0 passes.
        /// </summary>
        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string CountryId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }


        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "Group Name")]
        [StringLength(255)]
        [Required]
        public string GroupName { get; set; }

        [Display(Name = "Customer/Company/Plant Name")]
        [StringLength(255)]
        [Required]
        public string CompanyName { get; set; }

        [Display(Name = "Industry Type")]
        [StringLength(255)]
        [Required]
        public string IndType { get; set; }

        [Display(Name = "Nature")]
        [StringLength(255)]
        [Required]
        public string IndNature { get; set; }

        [Display(Name = "CIN No")]
        [StringLength(255)]
        public string CINNo { get; set; }

        [Display(Name = "Turnover (Cr)")]
        [StringLength(255)]
        [Required]
        public string Turnover { get; set; }

        /// <summary>
        /// The label differs from Customer's "Assign User", but the property name is the same.
        /// </summary>
        [Display(Name = "KAM")]
        [StringLength(255)]
        public string AssignUser { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// CreatedOn and SysCreated share the "Created On" label, but CreatedOn is text and nothing
        /// in this class keeps it in step with SysCreated.
        /// </summary>
        [Display(Name = "Created On")]
        public string CreatedOn { get; set; }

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
