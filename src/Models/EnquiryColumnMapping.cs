using System;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Maps each enquiry import field to its spreadsheet column letter. The layout ends at U, since
    /// there is no sale price, GST or discount column as in the purchase order sheet.
    /// </summary>
    public static class EnquiryColumnMapping
    {
        // Enquiry ColumnMapping
        public static string SNo { get; set; } = "A";  // sno
        public static string CustomerId { get; set; } = "B";  // Customer ID*
        public static string CustomerBillAdd { get; set; } = "C";  // Customer Purchase Address
        public static string CustomerShipAdd { get; set; } = "D";  // Customer Shipping Address
        public static string EnqType { get; set; } = "E";  // Enq Type*
        /// <summary>
        /// Column F here holds a type, whereas the purchase order sheet keeps its PO number in the
        /// same column.
        /// </summary>
        public static string Type { get; set; } = "F";  // For Type (purchase order)
        public static string LineItems { get; set; } = "G";  // Line Items
        public static string EnquiryDate { get; set; } = "H";  // Enquiry Date*
        public static string EndDate { get; set; } = "I";  // Required End Date*
        public static string CstMtrlCode { get; set; } = "J";  // Customer Material Code
        public static string SKUNo { get; set; } = "K";  // SKU
        public static string Product { get; set; } = "L";  // Product
        public static string ModelNo { get; set; } = "M";  // Model No.
        public static string Category { get; set; } = "N";  // Category
        public static string Brand { get; set; } = "O";  // Brand
        public static string HSNCode { get; set; } = "P";  // HSN Code
        public static string Unit { get; set; } = "Q";  // UOM
        public static string Specification { get; set; } = "R";  // Specification
        public static string Quantity { get; set; } = "S";  // Quantity
        /// <summary>
        /// Target price sits in T, where the purchase order sheet has the sale price.
        /// </summary>
        public static string TargetPrice { get; set; } = "T";  // Target Price (Req)
        public static string SentBy { get; set; } = "U";  // Sent By


        /// <summary>
        /// Row 1 holds headers; data begins at row 2.
        /// </summary>
        public static int StartRow { get; set; } = 2; // The row where data starts in the Excel sheet
        public static int MAX_FILE_PATH { get; set; } = 260; // Max file path length (260 chars)
    }
}
