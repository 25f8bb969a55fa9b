/*
 * Stores one imported enquiry line in Tbl_ImportSources, holding customer, EnqPId, product,
 * quantity, target and list prices, three fixed vendor slots each with name, price and discount,
 * GST and the source spreadsheet name. The GUID string Id is assigned on construction, and unlike
 * ImportPOSource this row requires an EnqPId and has no PO number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;


namespace Vendor_Zenrino.Models
{
    [Table("Tbl_ImportSources")]
    public class ImportSource
    {
        public ImportSource()
        {
            // Each row gets its own GUID key at creation, so repeated imports of the same enquiry
            // become separate rows unless a caller checks.
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        [Required]
        public string Customer { get; set; }

        [Display(Name = "EnqPId")]
        [StringLength(255)]
        [Required]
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

        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// TargetPrice is optional and defaults to 0, and no comparison with the vendor prices is
        /// made in this class.
        /// </summary>
        [Display(Name = "Target Price")]
        public double TargetPrice { get; set; }

        [Display(Name = "List Price")]
        public double ListPrice { get; set; }

        /// <summary>
        /// Vendor quotes live in three fixed slots, so a fourth vendor has no field, and an
        /// unfilled slot reads as a null name with price 0 and discount 0.
        /// </summary>
        [Display(Name = "Vendor1")]
        [StringLength(255)]
        public string Vendor1 { get; set; }

        /// <summary>
        /// A price of 0 can mean either no quote or a zero quote, and nothing here tells them
        /// apart.
        /// </summary>
        [Display(Name = "Vendor1 Price")]
        public double Vendor1Price { get; set; }

        [Display(Name = "Vendor1 Discount")]
        public double Vendor1Discount { get; set; }

        [Display(Name = "Vendor2")]
        [StringLength(255)]
        public string Vendor2 { get; set; }

        [Display(Name = "Vendor2 Price")]
        public double Vendor2Price { get; set; }

        [Display(Name = "Vendor2 Discount")]
        public double Vendor2Discount { get; set; }

        [Display(Name = "Vendor3")]
        [StringLength(255)]
        public string Vendor3 { get; set; }

        [Display(Name = "Vendor3 Price")]
        public double Vendor3Price { get; set; }

        [Display(Name = "Vendor3 Discount")]
        public double Vendor3Discount { get; set; }

        [Display(Name = "GST")]
        public double GST { get; set; }

        [Display(Name = "Source Excel")]
        [StringLength(255)]
        public string SourceExcel { get; set; }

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
