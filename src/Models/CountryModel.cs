/*
 * Carries a country name with its status and audit fields. Name is required and capped at 255
 * characters. Id has no [Key] attribute and no constructor sets it, so it stays null until
 * assigned, and nothing here maps the class to a table.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class CountryModel
    {
        #region Model

        public string Id { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }

        #endregion
    }
}
