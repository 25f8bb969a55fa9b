/*
 * Maps one row of the Tbl_Countries table, keyed by a GUID string created in the constructor. Name
 * is required and at most 255 characters, and the Sys fields keep creation and modification stamps
 * that callers must set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Countries")]
    public class Country
    {
        public Country()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }


        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }


        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// Stays DateTime.MinValue until a caller assigns it.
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
