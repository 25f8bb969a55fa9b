/*
 * Carries product data with the same field names and validation as Product, plus CompanyName,
 * DExcel and UExcel. It has no table, key or constructor, so Id and every string start null. Name,
 * Description and UOM are required strings of at most 255 characters. The two price fields and GST
 * are doubles that read 0 when unset, and LeadTime is the only nullable number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class ProductModel
    {
        public string Id { get; set; }
        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        public string VendorCode { get; set; }
        [Display(Name = "Company Name")]
        [StringLength(255)]
        public string CompanyName { get; set; }
        [Display(Name = "SKU")]
        [StringLength(255)]
        public string SKU { get; set; }
        /// <summary>
        /// This is the same field as Product.Name but labelled Product Name, so validation messages
        /// for this class use that label, as in The Product Name field is required.
        /// </summary>
        [Display(Name = "Product Name")]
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
        [Display(Name = "GST(%)")]
        [Required]
        public Double GST { get; set; }
        [Display(Name = "Inventory")]
        [StringLength(255)]
        public string Inventory { get; set; }
        /// <summary>
        /// LeadTime is nullable, so it can stay null when no value is supplied; no range rule
        /// applies to it.
        /// </summary>
        [Display(Name = "Lead Time(days)")]
        public int? LeadTime { get; set; }
        /// <summary>
        /// DExcel and UExcel are plain optional strings capped at 255 characters, with no format
        /// check.
        /// </summary>
        [Display(Name = "Download Excel")]
        [StringLength(255)]
        public string DExcel { get; set; }
        [Display(Name = "Upload Excel")]
        [StringLength(255)]
        public string UExcel { get; set; }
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
