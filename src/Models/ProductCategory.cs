/*
 * Defines ProductCategory, which maps to table Tbl_ProductCategories and gets a GUID string key in
 * its constructor. Also defines ProductCategoryModel, which has the same fields and validation
 * rules but no table or key mapping and no constructor, so its Id starts null. In both, Code and
 * Description are required: under RequiredAttribute's default settings, null, empty or
 * whitespace-only text fails. Each string is capped at 255 characters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_ProductCategories")]
    public class ProductCategory
    {
        public ProductCategory()
        {
            Id = Convert.ToString(Guid.NewGuid()) ?? "";
        }
        [Key]
        public string Id { get; set; }
        [Display(Name = "Code")]
        [StringLength(255), Required]
        public string Code { get; set; }
        [Display(Name = "Description")]
        [StringLength(255), Required]
        public string Description { get; set; }
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue only describes a default; an unset SysCreated holds DateTime.MinValue.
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

    /// <summary>
    /// Unlike ProductCategory, Id here has no Key attribute and no generated value, so it stays
    /// null until it is assigned.
    /// </summary>
    public class ProductCategoryModel
{
    public string Id { get; set; }
        [Display(Name = "Code")]
        [StringLength(255), Required]
        public string Code { get; set; }
        [Display(Name = "Description")]
        [StringLength(255), Required]
        public string Description { get; set; }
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
