/*
 * Entity Framework entity for vendor PDF records. Each record holds a stored file path, order and
 * enquiry references, vendor and shipping details, tax and amount totals, and free-text remarks.
 * Every property except the key is nullable, so a row can be saved with any of them unset. Being
 * partial, the class can gain more members in another declaration.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino
{
    public partial class tbl_VendorPDF
    {
        /// <summary>
        /// [Key] makes VendorPdfId the primary key. By Entity Framework convention, a numeric key
        /// like this is treated as generated by the database.
        /// </summary>
        [Key]
        public long VendorPdfId { get; set; }
        public string Path { get; set; }
        public string PoNumber { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? Date { get; set; }
        public string EnquiryId { get; set; }
        public string POType { get; set; }
        public string VendorName { get; set; }
        public string VendorAddress { get; set; }
        public string BuyerId { get; set; }
        public string ShippingName { get; set; }
        public string ShippingAddress { get; set; }
        public string ShippingCity { get; set; }
        public string ShippingState { get; set; }
        public string ShippingPin { get; set; }
        public string ShippingContact { get; set; }
        public string ShippingGSTIN { get; set; }
        public string ShippingPAN { get; set; }
        /// <summary>
        /// These six totals map to the SQL Server money type, which has four decimal places.
        /// Because they are nullable, an unset total is stored as NULL rather than zero.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? TotalAmount { get; set; }
        [Column(TypeName = "money")]
        public decimal? CGSTAmountTotal { get; set; }
        [Column(TypeName = "money")]
        public decimal? SGSTAmountTotal { get; set; }
        [Column(TypeName = "money")]
        public decimal? IGSTAmountTotal { get; set; }
        [Column(TypeName = "money")]
        public decimal? GSTAmountTotal { get; set; }
        [Column(TypeName = "money")]
        public decimal? NetAmount { get; set; }
        /// <summary>
        /// AmountInWords is stored as separate text, and nothing here keeps it in agreement with
        /// NetAmount.
        /// </summary>
        public string AmountInWords { get; set; }
        public string Remarks { get; set; }
    }
}
