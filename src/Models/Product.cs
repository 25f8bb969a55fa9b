/*
 * Maps a product record to table Tbl_Products, with a string primary key filled by a new GUID in
 * the constructor. Name, Description and UOM are required and capped at 255 characters. The two
 * prices and GST are doubles, so an unset value reads 0 rather than null. LeadTime is a nullable
 * int with no range limit. The four Sys fields record when and by whom the row was created and
 * modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Products")]
    public class Product
    {
        public Product()
        {
            // Each new Product gets a distinct 36-character GUID string as Id, so a fresh instance
            // already has a key without the caller assigning one.
            Id = Convert.ToString(Guid.NewGuid()) ?? "";
         
        }
        [Key]
        public string Id { get; set; }
        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        public string VendorCode { get; set; }
        [Display(Name = "SKU")]
        [StringLength(255)]
        public string SKU { get; set; }
        [Display(Name = "Name")]
        [StringLength(255), Required]
        public string Name { get; set; }
        [Display(Name = "Description ")]
        [StringLength(255), Required]
        public string Description { get; set; }
        [Display(Name = "Category")]
        [StringLength(255)]
        public string Category { get; set; }
        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }
        [Display(Name = "Unit of Measure")]
        [StringLength(255), Required]
        public string UOM { get; set; }
        [Display(Name = "Transfer Price")]
        [Required]
        public Double TransferPrice { get; set; }
        [Display(Name = "MRP List Price")]
        [Required]
        public Double MRP { get; set; }
        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSN { get; set; }
        /// <summary>
        /// GST is a plain double with no range check, so both 18 and 0.18 pass validation, as would
        /// a negative value.
        /// </summary>
        [Display(Name = "GST(%)")]
        [Required]
        public Double GST { get; set; }
        [Display(Name = "Inventory")]
        [StringLength(255)]
        public string Inventory { get; set; }
        /// <summary>
        /// Null means no lead time is set. Non-null values are not range-checked, so a negative
        /// number of days still passes.
        /// </summary>
        [Display(Name = "Lead Time(days)")]
        public int? LeadTime { get; set; }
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
