/*
 * Links a vendor, given by VendorCode, to a brand, given by BrandId, in two shapes.
 * VendorBrandModel is unmapped, and VendorBrand maps to Tbl_VendorBrands with a GUID key set in
 * its constructor. Both also hold a Status string and audit stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class VendorBrandModel
    {
        public string Id { get; set; }

        [Display(Name = "VendorCode")]
        [StringLength(255)]
        [Required()]
        public string VendorCode { get; set; }

        /// <summary>
        /// BrandId is required here but optional on VendorBrand. A model that passes validation
        /// therefore has a non-empty brand, while an entity row may have a null BrandId.
        /// </summary>
        [Display(Name = "Brand")]
        [StringLength(255)]
        [Required()]
        public string BrandId { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue does not set anything, so SysCreated starts at DateTime.MinValue until it
        /// is assigned.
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

    [Table("Tbl_VendorBrands")]
    public class VendorBrand
    {
        public VendorBrand()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "VendorCode")]
        [StringLength(255)]
        [Required()]
        public string VendorCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string BrandId { get; set; }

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
