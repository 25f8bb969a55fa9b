/*
 * Maps one row of Tbl_States, keyed by a GUID string from the constructor. CountryId, Region and
 * Name are all required and at most 255 characters, and the Sys fields keep creation and change
 * stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_States")]
    public class State
    {
        public State()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }


        /// <summary>
        /// Holds text only. Nothing here checks that it matches a Country Id, which as a GUID
        /// string is 36 characters long.
        /// </summary>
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

    }
}
