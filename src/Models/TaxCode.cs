/*
 * Maps one row of Tbl_TaxCodes, keyed by a GUID string set in the constructor. Code and
 * Description are required text up to 255 characters, and TaxPct holds the rate as a double. State
 * and Country are optional free text rather than typed references. The Sys fields keep creation
 * and change stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_TaxCodes")]
    public class TaxCode
    {
        public TaxCode()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }


        [Display(Name = "Code")]
        [StringLength(255)]
        [Required]
        public string Code { get; set; }


        [Display(Name = "Description")]
        [StringLength(255)]
        [Required]
        public string Description { get; set; }


        /// <summary>
        /// A double that is 0 until set; its Display text labels it as a percent.
        /// </summary>
        [Display(Name = "Tax (%)")]
        [Required]
        public double TaxPct { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        public string State { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        public string Country { get; set; }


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
