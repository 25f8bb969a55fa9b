/*
 * Stores one imported purchase-order line in Tbl_ImportPOSources, holding customer and PO numbers,
 * product, quantity, sale, list and vendor prices with discount and margin, the last vendor's
 * price, GST and the source spreadsheet name. The GUID string Id is set on construction, and
 * EnqPId is optional here though ImportSource requires it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Vendor_Zenrino.Models
{
    [Table("Tbl_ImportPOSources")]
    public class ImportPOSource
    {
        public ImportPOSource()
        {
            // The key is generated up front so each imported row has a distinct key before it is
            // added, even when several rows share a CustomerPONo.
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        [Required]
        public string Customer { get; set; }

        [Display(Name = "Customer PONo")]
        [StringLength(255)]
        [Required]
        public string CustomerPONo { get; set; }

        [Display(Name = "POPId")]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        [Display(Name = "EnqPId")]
        [StringLength(255)]
        public string EnqPId { get; set; }

        [Display(Name = "Product")]
        [StringLength(255)]
        [Required]
        public string Product { get; set; }

        [Display(Name = "ModelNo")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        [Required]
        public string Brand { get; set; }

        /// <summary>
        /// Required can't reject 0 on a double, so a line with Quantity 0 passes validation.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Prices are binary doubles, so sums can drift slightly: 0.1 + 0.2 gives
        /// 0.30000000000000004, not 0.3.
        /// </summary>
        [Display(Name = "Sale Price")]
        public double SalePrice { get; set; }

        [Display(Name = "List Price")]
        public double ListPrice { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string Vendor { get; set; }

        [Display(Name = "Vendor Price")]
        public double VendorPrice { get; set; }

        [Display(Name = "Vendor Discount")]
        public double VendorDiscount { get; set; }

        /// <summary>
        /// Margin is stored as given and nothing here derives it from SalePrice and VendorPrice, so
        /// it stays whatever was last set.
        /// </summary>
        [Display(Name = "Margin")]
        public double Margin { get; set; }

        [Display(Name = "Last Vendor")]
        [StringLength(255)]
        public string LastVendor { get; set; }

        [Display(Name = "Last Vendor Price")]
        public double LastVendorPrice { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        /// <summary>
        /// Records which spreadsheet the row came from, as text of up to 255 characters.
        /// </summary>
        [Display(Name = "PO Source Excel")]
        [StringLength(255)]
        public string POSourceExcel { get; set; }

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
