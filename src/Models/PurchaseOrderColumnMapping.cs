using System;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Maps each purchase order import field to its spreadsheet column letter. The setters are
    /// public and static, so a change made anywhere moves the column for every import in the
    /// process.
    /// </summary>
    public static class PurchaseOrderColumnMapping
    {
        // Purchase Order ColumnMapping
        public static string SNo { get; set; } = "A";  // sno
        /// <summary>
        /// Columns B to W follow one fixed sheet layout; moving one letter without the others lets
        /// two fields read the same cell.
        /// </summary>
        public static string CustomerId { get; set; } = "B";  // Customer ID*
        public static string CustomerBillAdd { get; set; } = "C";  // Customer Purchase Address
        public static string CustomerShipAdd { get; set; } = "D";  // Customer Shipping Address
        public static string POType { get; set; } = "E";  // PO Type*
        public static string PONo { get; set; } = "F";  // PO No.
        public static string LineItems { get; set; } = "G";  // Line Items
        public static string PODate { get; set; } = "H";  // PO Date*
        public static string DlvDate { get; set; } = "I";  // Required Delivery Date*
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
        public static string SalePrice { get; set; } = "T";  // Sale Price/Unit
        public static string GST { get; set; } = "U";  // GST %
        public static string Discount { get; set; } = "V";  // Discount %
        public static string SentBy { get; set; } = "W";  // Sent By


        /// <summary>
        /// Row 1 holds headers, so data reading begins at row 2; setting 1 would import the header
        /// text as a line item.
        /// </summary>
        public static int StartRow { get; set; } = 2; // The row where data starts in the Excel sheet
        /// <summary>
        /// 260 matches the classic Windows MAX_PATH limit.
        /// </summary>
        public static int MAX_FILE_PATH { get; set; } = 260; // Max file path length (260 chars)
    }
}
