/*
 * Maps the Tbl_Districts table. Each row holds a required Name, the StateId string it belongs to,
 * a Status string and audit stamps, and a new District gets a GUID-string key in its constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Districts")]
    public class District
    {
        public District()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// StateId is a plain string with no navigation property or foreign-key attribute, so
        /// nothing in this class checks that the state exists.
        /// </summary>
        [Display(Name = "State")]
        [StringLength(255)]
        [Required()]
        public string StateId { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required()]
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
