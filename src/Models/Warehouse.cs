/*
 * Holds two parallel shapes of a warehouse record. Warehouse is the Entity Framework entity stored
 * in Tbl_Warehouses with a constructor-assigned GUID key, and WarehouseModel repeats its fields
 * for validation, adding a mobile number pattern on both contact fields. The required fields are
 * code, name, incharge, first contact, city, state, country and pincode.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Warehouses")]
    public class Warehouse
    {
        /// <summary>
        /// Each new warehouse gets a fresh GUID string key; when Entity Framework loads a row, the
        /// stored Id overwrites it.
        /// </summary>
        public Warehouse()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only values during validation, and
        /// StringLength(255) also fixes the column width.
        /// </summary>
        [Display(Name = "Warehouse Code")]
        [StringLength(255)]
        [Required]
        public string WarehouseCode { get; set; }

        [Display(Name = "Warehouse Name")]
        [StringLength(255)]
        [Required]
        public string WarehouseName { get; set; }

        [Display(Name = "Incharge")]
        [StringLength(255)]
        [Required]
        public string Incharge { get; set; }

        /// <summary>
        /// Contact1 is required and capped at 15 characters, but the entity applies no number
        /// pattern; that check exists only on WarehouseModel.
        /// </summary>
        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [Required]
        public string Contact1 { get; set; }

        [Display(Name = "Contact 2")]
        [StringLength(15)]
        public string Contact2 { get; set; }

        [Display(Name = "Address Line 1")]
        [StringLength(255)]
        public string AddressLine1 { get; set; }

        [Display(Name = "Address Line 2")]
        [StringLength(255)]
        public string AddressLine2 { get; set; }

        [Display(Name = "Landmark")]
        [StringLength(255)]
        public string Landmark { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string Country { get; set; }

        /// <summary>
        /// Pincode is held as text, so leading zeros survive; it allows at most 10 characters.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(10)]
        [Required]
        public string Pincode { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// An unset timestamp holds DateTime.MinValue because DateTime is a value type.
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

    public class WarehouseModel
    {
        /// <summary>
        /// Id has no initializer here, so it stays null unless a caller fills it.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Warehouse Code")]
        [StringLength(255)]
        [Required]
        public string WarehouseCode { get; set; }

        [Display(Name = "Warehouse Name")]
        [StringLength(255)]
        [Required]
        public string WarehouseName { get; set; }

        [Display(Name = "Incharge")]
        [StringLength(255)]
        [Required]
        public string Incharge { get; set; }

        /// <summary>
        /// Contact1 must match an optional leading 0 or +91 with an optional hyphen or space, then
        /// a digit from 6 to 9 and nine more digits. The longest match, "+91-9876543210", is 14
        /// characters, so StringLength(15) never rejects a value the pattern accepts.
        /// </summary>
        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        [Required]
        public string Contact1 { get; set; }

        /// <summary>
        /// Contact2 may be blank because the pattern check passes null or empty values, while a
        /// filled value must match like Contact1.
        /// </summary>
        [Display(Name = "Contact 2")]
        [StringLength(15)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string Contact2 { get; set; }

        [Display(Name = "Address Line 1")]
        [StringLength(255)]
        public string AddressLine1 { get; set; }

        [Display(Name = "Address Line 2")]
        [StringLength(255)]
        public string AddressLine2 { get; set; }

        [Display(Name = "Landmark")]
        [StringLength(255)]
        public string Landmark { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string Country { get; set; }

        /// <summary>
        /// Required and StringLength(10) are the only checks on Pincode, so any text of one to ten
        /// characters passes, digits or not.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(10)]
        [Required]
        public string Pincode { get; set; }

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
