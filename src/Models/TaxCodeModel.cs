/*
 * Repeats TaxCode's fields and validation rules without a table mapping, key or constructor, so a
 * new instance has a null Id and a zero TaxPct.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.ComponentModel;


namespace Vendor_Zenrino.Models
{
    public class TaxCodeModel
    {
        /// <summary>
        /// Null until assigned, since nothing here generates a GUID as TaxCode does.
        /// </summary>
        public string Id { get; set; }


        [Display(Name = "Code")]
        [StringLength(255)]
        [Required]
        public string Code { get; set; }


        [Display(Name = "Description")]
        [StringLength(255)]
        [Required]
        public string Description { get; set; }


        [Display(Name = "Tax (%)")]
        [Required]
        public double TaxPct { get; set; }

        /// <summary>
        /// State and Country are plain optional text of up to 255 characters each.
        /// </summary>
        [Display(Name = "State")]
        [StringLength(255)]
        public string State { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        public string Country { get; set; }


        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// Like the other DateTime fields here, it stays DateTime.MinValue until a caller sets it.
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
}
