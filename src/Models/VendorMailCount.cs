/*
 * Records rows tied to a VSNo string in two shapes. VendorMailCountModel has no mapping, and
 * VendorMailCount maps to Tbl_VendorMailCounts with a GUID key set in its constructor. Neither
 * class has a numeric count field; each row carries only the VSNo, a Status and audit stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class VendorMailCountModel
    {
        public string Id { get; set; }

        /// <summary>
        /// VSNo is required on both classes, so validation rejects a row whose VSNo is null or
        /// empty.
        /// </summary>
        [Display(Name = "VSNo")]
        [StringLength(255)]
        [Required()]
        public string VSNo { get; set; }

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

    [Table("Tbl_VendorMailCounts")]
    public class VendorMailCount
    {
        /// <summary>
        /// Sets a new GUID string as Id. The model class has no such constructor and leaves Id
        /// null.
        /// </summary>
        public VendorMailCount()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "VSNo")]
        [StringLength(255)]
        [Required()]
        public string VSNo { get; set; }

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
