/*
 * Links a vendor, given by VendorCode, to a category, given by CategoryId, in the same two shapes
 * as the brand link. VendorCategoryModel has no table mapping, and VendorCategory maps to
 * Tbl_VendorCategories with a GUID key set in its constructor. Both hold a Status string and audit
 * stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class VendorCategoryModel
    {
        public string Id { get; set; }

        [Display(Name = "VendorCode")]
        [StringLength(255)]
        [Required()]
        public string VendorCode { get; set; }

        /// <summary>
        /// CategoryId is required on the model but not on VendorCategory. The model rejects a null
        /// or empty value, while the entity accepts a null CategoryId.
        /// </summary>
        [Display(Name = "Category")]
        [StringLength(255)]
        [Required()]
        public string CategoryId { get; set; }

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

    [Table("Tbl_VendorCategories")]
    public class VendorCategory
    {
        /// <summary>
        /// Fills Id with a new GUID string so that each instance has a distinct key before it is
        /// saved.
        /// </summary>
        public VendorCategory()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "VendorCode")]
        [StringLength(255)]
        [Required()]
        public string VendorCode { get; set; }

        [Display(Name = "Category")]
        [StringLength(255)]
        public string CategoryId { get; set; }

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
