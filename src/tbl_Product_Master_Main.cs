/*
 * Entity for a product row keyed by PM_ID. Category and brand are held as long ids, subcategories
 * as four free-text levels, and images as up to five strings, along with an approval flag and
 * upload tracking fields.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_Product_Master_Main
    {
        [Key]
        public long PM_ID { get; set; }

        /// <summary>
        /// SKU must be present and at most 200 characters, while ProductName below is also required
        /// but has no length cap.
        /// </summary>
        [Required]
        [StringLength(200)]
        public string SKU { get; set; }

        public long CategoryId { get; set; }

        public string SubCategory_Level1 { get; set; }

        public string SubCategory_Level2 { get; set; }

        public string SubCategory_Level3 { get; set; }

        public string SubCategory_Level4 { get; set; }

        public long BrandId { get; set; }

        [Required]
        public string ProductName { get; set; }

        public string Description { get; set; }

        public string Attributes { get; set; }

        public string Image1 { get; set; }

        public string Image2 { get; set; }

        public string Image3 { get; set; }

        public string Image4 { get; set; }

        public string Image5 { get; set; }

        public bool IsApproved { get; set; }

        /// <summary>
        /// LastMod and UploadBatchNo are nullable, so a row can be stored without a modification
        /// time or batch number.
        /// </summary>
        public DateTime? LastMod { get; set; }

        public int? UploadBatchNo { get; set; }

        public string ErrorDescription { get; set; }
    }
}
