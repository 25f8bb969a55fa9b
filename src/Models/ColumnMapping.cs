using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Maps each product import field to its spreadsheet column letter. The static setters share
    /// one layout across all imports in the process.
    /// </summary>
    public static class ColumnMapping
    {
        public static string SNo { get; set; } = "A";  // Column A - Serial Number
        public static string SKU { get; set; } = "B"; // Column B - SKU
        public static string ProductName { get; set; } = "C"; // Column C - Product Name
        public static string Description { get; set; } = "D"; // Column D - Description
        public static string Category { get; set; } = "E"; // Column E - Category
        public static string Brand { get; set; } = "F"; // Column F - Brand
        public static string UOM { get; set; } = "G"; // Column G - UOM
        /// <summary>
        /// MRP is read as excluding GST, with the GST percentage held separately in column J.
        /// </summary>
        public static string MRPPrice { get; set; } = "H"; // Column H - MRP Price (excl. GST)
        public static string TransferPrice { get; set; } = "I"; // Column I - Transfer Price
        public static string GST { get; set; } = "J"; // Column J - GST %
        public static string HSNCode { get; set; } = "K"; // Column K - HSN Code
        public static string LeadTime { get; set; } = "L"; // Column L - Lead Time
        public static string Inventory { get; set; } = "M"; // Column M - Inventory


        /// <summary>
        /// Row 1 holds headers, so product rows are read from row 2.
        /// </summary>
        public static int StartRow { get; set; } = 2; // The row where data starts in the Excel sheet
        public static int MAX_FILE_PATH { get; set; } = 260; // Max file path length (260 chars)
    }
}
