/*
 * Holds two view models with no table mapping. ImportSourceModel carries one sourcing line:
 * customer, EnqPId, product, brand, quantity, target and list prices, up to three vendors each
 * with a price and a discount, GST, the source Excel name and audit stamps. POMarginModel carries
 * one row that puts PO, billed, buying and selling quantities and amounts side by side with a
 * Margin value. Neither class has a constructor, and their only validation comes from the
 * DataAnnotations attributes on the fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class ImportSourceModel
    {
        /// <summary>
        /// There is no [Key] and no constructor, so Id is null on a new instance and holds only
        /// what the caller copies in.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        [Required()]
        public string Customer { get; set; }

        [Display(Name = "EnqPId")]
        [StringLength(255)]
        [Required()]
        public string EnqPId { get; set; }

        [Display(Name = "Product")]
        [StringLength(255)]
        [Required()]
        public string Product { get; set; }

        [Display(Name = "ModelNo")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        [Required()]
        public string Brand { get; set; }

        /// <summary>
        /// A double can never be null, so [Required] is never violated here and a quantity of 0
        /// passes. Only the string fields marked Required reject a missing value.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required()]
        public double Quantity { get; set; }

        [Display(Name = "Target Price")]
        public double TargetPrice { get; set; }

        [Display(Name = "List Price")]
        public double ListPrice { get; set; }

        /// <summary>
        /// Vendor1 is required while Vendor2 and Vendor3 are optional, so an imported line needs at
        /// least the first vendor name. Every vendor price and discount is a double that stays 0
        /// when it is not given.
        /// </summary>
        [Display(Name = "Vendor1")]
        [StringLength(255)]
        [Required()]
        public string Vendor1 { get; set; }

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

    public class POMarginModel
    {
        public string Id { get; set; }

        /// <summary>
        /// BillDate is held as a string, not a DateTime, so its format is whatever the caller
        /// writes and no date validation applies.
        /// </summary>
        [Display(Name = "Bill Date")]
        public string BillDate { get; set; }

        [Display(Name = "Customer")]
        [StringLength(255)]
        public string CustomerName { get; set; }

        [Display(Name = "Cust PO No")]
        [StringLength(255)]
        public string PONumber { get; set; }

        [Display(Name = "PO Id")]
        [StringLength(255)]
        public string POId { get; set; }

        [Display(Name = "POP Id")]
        [StringLength(255)]
        public string POPId { get; set; }

        [Display(Name = "Product")]
        [StringLength(255)]
        public string Product { get; set; }

        [Display(Name = "Model No")]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = "Category")]
        [StringLength(255)]
        public string Category { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }

        /// <summary>
        /// None of the POMarginModel quantities or amounts has a validation attribute. Nothing in
        /// the class computes RemainingQuantity, the totals or Margin; each one is a plain value
        /// that the caller sets.
        /// </summary>
        [Display(Name = "PO Qty")]
        public double POQuantity { get; set; }

        [Display(Name = "Bill Qty")]
        public double BillQuantity { get; set; }

        [Display(Name = "Rem Qty")]
        public double RemainingQuantity { get; set; }

        [Display(Name = "Sale Price")]
        public double SalePrice { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string Vendor { get; set; }

        [Display(Name = "VPO Number")]
        [StringLength(255)]
        public string VPONumber { get; set; }

        [Display(Name = "Buying Qty")]
        public double BuyingQuantity { get; set; }

        [Display(Name = "Buy Unit")]
        public double BuyingUnitPrice { get; set; }

        [Display(Name = "Buy Total Price")]
        public double BuyingTotalPrice { get; set; }

        [Display(Name = "Selling Qty")]
        public double SellingQuantity { get; set; }

        [Display(Name = "Sel Total Price")]
        public double SellingTotalPrice { get; set; }

        [Display(Name = "Margin")]
        public double Margin { get; set; }

        [Display(Name = "PO Assign To")]
        [StringLength(255)]
        public string POAssignTo { get; set; }
    }
}
