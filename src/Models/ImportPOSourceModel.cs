/*
 * Mirrors ImportPOSource field for field, with the same labels and checks, but it has no Table,
 * Key or constructor, so nothing here maps it to a table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class ImportPOSourceModel
    {
        /// <summary>
        /// No GUID is generated, so Id is null until a caller sets it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// StringLength and Required are checked only when validation runs on the object, and
        /// setting the property directly accepts any length.
        /// </summary>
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
        /// A Quantity of 0 still passes Required, since a double is never null.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required]
        public double Quantity { get; set; }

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
        /// Margin is not computed here: for example, SalePrice 120 and VendorPrice 100 leave Margin
        /// at 0 unless something sets it.
        /// </summary>
        [Display(Name = "Margin")]
        public double Margin { get; set; }

        [Display(Name = "Last Vendor")]
        [StringLength(255)]
        public string LastVendor { get; set; }

        [Display(Name = "Last Vendor Price")]
        public double LastVendorPrice { get; set; }

        /// <summary>
        /// GST is a stored double with no range check, so any value is accepted, including a
        /// negative one.
        /// </summary>
        [Display(Name = "GST")]
        public double GST { get; set; }

        [Display(Name = "PO Source Excel")]
        [StringLength(255)]
        public string POSourceExcel { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue does not initialise anything, so an unset SysCreated reads
        /// DateTime.MinValue.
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
