/*
 * Describes one stock line tied to a PO and POP id. It records the product with its category,
 * brand and unit, the quantity, price and GST, the vendor invoice, warehouse and delivery
 * executive, and creation and modification audit fields. Data annotations supply the on-screen
 * labels and the required and length checks applied when the model is validated.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class InvStockModel
    {
        public string Id { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255)]
        [Required]
        public string POId { get; set; }

        [Display(Name = "POP Id")]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        [Display(Name = "Customer Material Code")]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        /// <summary>
        /// The label reads 'Product Name' but the field holds an id string. PrdCtgryId, BrandId and
        /// UnitId likewise hold ids under their own labels.
        /// </summary>
        [Display(Name = "Product Name")]
        [StringLength(255)]
        [Required]
        public string ProductId { get; set; }

        [Display(Name = "Model No")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Product Category")]
        [StringLength(255)]
        [Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = "HSN Code")]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        [Required]
        public string BrandId { get; set; }

        [Display(Name = "SKU No")]
        [StringLength(255)]
        public string SKUNo { get; set; }

        [Display(Name = "Specification / Remark")]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// A non-nullable double is 0 when not supplied, and Required does not reject 0, so a zero
        /// quantity passes validation; GST below behaves the same way.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }

        [Display(Name = "Unit")]
        [Required]
        public string UnitId { get; set; }

        /// <summary>
        /// Price is optional and stays 0 when unset.
        /// </summary>
        [Display(Name = "Price")]
        public double Price { get; set; }

        [Display(Name = "GST")]
        [Required]
        public double GST { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string VendorId { get; set; }

        [Display(Name = "Vendor Invoice")]
        [StringLength(255)]
        [Required]
        public string VendorInvoice { get; set; }

        [Display(Name = "Warehouse")]
        [StringLength(255)]
        [Required]
        public string Warehouse { get; set; }

        [Display(Name = "Delv. Executive")]
        [StringLength(255)]
        [Required]
        public string DelvExecutive { get; set; }

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is metadata only and assigns nothing; an unset DateTime stays
        /// DateTime.MinValue until code sets it.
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
}
