/*
 * Defines the master-data shapes for approval levels, banks, cities, company groups, customer
 * contacts and customer shipping and billing addresses. Most areas come as a pair: a *Model class
 * with display names and validation attributes, and a [Table]-mapped entity with a [Key] string Id
 * that its constructor fills with a new Guid. The two classes in a pair share property names and
 * attributes. Every class carries the same audit fields: SysCreated and SysModified timestamps,
 * and SysCreator and SysModifier strings. Apart from the entity constructors, nothing here assigns
 * values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    #region Approval Level
    /// <summary>
    /// Each level appears twice, as a single string (Level1, Level2) and as a string array
    /// (Level1arr, Level2arr). Only the arrays and LevelValue carry [Required], so Level1 and
    /// Level2 may be null and still pass validation. Nothing in this class converts one form into
    /// the other.
    /// </summary>
    public class ApprovalLevelModel
    {
        public string Id { get; set; }

        [Display(Name = "Level 1")]
        [StringLength(255)]
        public string Level1 { get; set; }

        /// <summary>
        /// [Required] on a non-string value only checks for null, so an empty string[] with zero
        /// entries passes validation.
        /// </summary>
        [Display(Name = "Level 1")]
        [Required]
        public string[] Level1arr { get; set; }

        /// <summary>
        /// double is a value type and can never be null, so [Required] never fails here: 0,
        /// negative values and NaN all pass, and there is no [Range].
        /// </summary>
        [Display(Name = "Level Value")]
        [Required]
        public double LevelValue { get; set; }

        [Display(Name = "Level 2")]
        [StringLength(255)]
        public string Level2 { get; set; }

        [Display(Name = "Level 2")]
        [Required]
        public string[] Level2arr { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue is descriptive metadata and assigns nothing. A new instance therefore holds
        /// default(DateTime), which is DateTime.MinValue, until a caller sets it. This holds for
        /// every SysCreated and SysModified in this file.
        /// </summary>
        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        /// <summary>
        /// StringLength accepts null and rejects only strings longer than the limit, so a
        /// 256-character name fails and null passes. The audit names are therefore optional during
        /// validation.
        /// </summary>
        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    #endregion Approval Level

    #region Bank
    /// <summary>
    /// Carries the same fields and attributes as Bank, but has no [Key], no table mapping and no
    /// constructor, so Id stays null until it is assigned.
    /// </summary>
    public class BankModel
    {
        public string Id { get; set; }

        /// <summary>
        /// [Required] on a string rejects null, empty and whitespace-only values, because
        /// AllowEmptyStrings defaults to false. For example, "  " fails here while "A" passes.
        /// </summary>
        [Display(Name = "Bank Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    /// <summary>
    /// Maps this entity to the Tbl_Banks table by name rather than by class name.
    /// </summary>
    [Table("Tbl_Banks")]
    public class Bank
    {
        /// <summary>
        /// Each construction generates a new Guid, so a fresh Bank has a unique key before it is
        /// ever stored. A caller that assigns Id afterwards replaces this value.
        /// </summary>
        public Bank()
        {
            // Guid.ToString() uses the "D" format: 32 hex digits in five hyphenated groups, 36
            // characters in total.
            Id = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Id is the primary key. It is a string holding the Guid text, not a Guid column type.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "Bank Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }
    #endregion Bank

    #region City
    /// <summary>
    /// Form-side counterpart of City. Id and StateId have no attributes, so both may be null during
    /// validation.
    /// </summary>
    public class CityModel
    {
        public string Id { get; set; }
        /// <summary>
        /// Plain string with no ForeignKey attribute, navigation property or validation, so null or
        /// a value that matches no state both pass.
        /// </summary>
        public string StateId { get; set; }
        [Display(Name = "City Name")]
        [StringLength(255)]
        [Required]
        public string CityName { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    /// <summary>
    /// Stored in Tbl_Cities. StateId is saved as an ordinary string column.
    /// </summary>
    [Table("Tbl_Cities")]
    public class City
    {
        /// <summary>
        /// Like Bank, the constructor pre-assigns a new Guid string as Id.
        /// </summary>
        public City()
        {
            Id = Guid.NewGuid().ToString();
        }
        [Key]
        public string Id { get; set; }
        public string StateId { get; set; }
        [Display(Name = "City Name")]
        [StringLength(255)]
        [Required]
        public string CityName { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }
    #endregion City

    #region Company Group
    /// <summary>
    /// GroupName is the only required field. Status and the audit fields may be null.
    /// </summary>
    public class CompanyGroupModel
    {
        public string Id { get; set; }
        [Display(Name = "Group Name")]
        [StringLength(255)]
        [Required]
        public string GroupName { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    #endregion Company Group

    #region Customer Contact Detail
    /// <summary>
    /// Carries the same fields and validation as CustomerContactDetail, without a key or table
    /// mapping.
    /// </summary>
    public class CustomerContactDetailModel
    {
        public string Id { get; set; }

        /// <summary>
        /// CustomerId is an int, so [Required] cannot fail: 0 and negative numbers both pass.
        /// </summary>
        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// EmailAddress treats null as valid, and there is no [Required], so Email is optional. A
        /// non-null value that does not look like an address fails with "Invalid Email Address".
        /// </summary>
        [Display(Name = "Email")]
        [StringLength(255)]
        [EmailAddress(ErrorMessage = "Invalid Email Address")]
        public string Email { get; set; }

        /// <summary>
        /// [Required] rejects null and empty input. The pattern then demands exactly ten ASCII
        /// digits with nothing else: "9876543210" passes, while "+919876543210" (13 characters) and
        /// "98765 43210" (contains a space) fail.
        /// </summary>
        [Display(Name = "MobileNo")]
        [StringLength(255)]
        [Required]
        [RegularExpression(@"^([0-9]{10})$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo { get; set; }

        [Display(Name = "Department")]
        [StringLength(255)]
        public string Department { get; set; }

        [Display(Name = "Designation")]
        [StringLength(255)]
        public string Designation { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    /// <summary>
    /// Stored in Tbl_CustomerContactDetails. The MobileNo and Email rules are repeated on this
    /// class, so changing a pattern means changing it in both places.
    /// </summary>
    [Table("Tbl_CustomerContactDetails")]
    public class CustomerContactDetail
    {
        /// <summary>
        /// Pre-assigns a new Guid string as Id, as the other entities do.
        /// </summary>
        public CustomerContactDetail()
        {
            Id = Guid.NewGuid().ToString();
        }
        [Key]
        public string Id { get; set; }

        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Email")]
        [StringLength(255)]
        [EmailAddress(ErrorMessage = "Invalid Email Address")]
        public string Email { get; set; }

        [Display(Name = "MobileNo")]
        [StringLength(255)]
        [Required]
        [RegularExpression(@"^([0-9]{10})$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo { get; set; }

        [Display(Name = "Department")]
        [StringLength(255)]
        public string Department { get; set; }

        [Display(Name = "Designation")]
        [StringLength(255)]
        public string Designation { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    #endregion Customer Contact Detail

    #region Customer Shipping Address
    /// <summary>
    /// Every address part is required, and Address allows up to 4000 characters instead of 255.
    /// </summary>
    public class CustomerShippingAddressModel
    {
        public string Id { get; set; }

        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "District")]
        [StringLength(255)]
        [Required]
        public string District { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        /// <summary>
        /// Pincode is only length-checked: any non-blank text of up to 255 characters passes, with
        /// no digit pattern.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(255)]
        [Required]
        public string Pincode { get; set; }

        [Display(Name = "Address")]
        [StringLength(4000)]
        [Required]
        public string Address { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// bool has no counterpart on CustomerShippingAddress. It defaults to false and exists only
        /// on this model.
        /// </summary>
        [Display(Name = "Is Same")]
        public bool IsSame { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    /// <summary>
    /// Stored in Tbl_CustomerShippingAddress. It has the same required address parts as the model,
    /// but no IsSame.
    /// </summary>
    [Table("Tbl_CustomerShippingAddress")]
    public class CustomerShippingAddress
    {
        /// <summary>
        /// Pre-assigns a new Guid string as Id.
        /// </summary>
        public CustomerShippingAddress()
        {
            Id = Guid.NewGuid().ToString();
        }
        [Key]
        public string Id { get; set; }

        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "District")]
        [StringLength(255)]
        [Required]
        public string District { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        [Display(Name = "Pincode")]
        [StringLength(255)]
        [Required]
        public string Pincode { get; set; }

        [Display(Name = "Address")]
        [StringLength(4000)]
        [Required]
        public string Address { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
    #endregion Customer Shipping Address

    #region Customer Billing Address
    /// <summary>
    /// Carries the same address parts as the shipping model, plus GSTNo and PANNo, without IsSame.
    /// </summary>
    public class CustomerBillingAddressModel
    {
        public string Id { get; set; }

        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "District")]
        [StringLength(255)]
        [Required]
        public string District { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        [Display(Name = "Pincode")]
        [StringLength(255)]
        [Required]
        public string Pincode { get; set; }

        /// <summary>
        /// GSTNo and PANNo are optional and only length-checked, so null, empty or any text of up
        /// to 255 characters passes.
        /// </summary>
        [Display(Name = "GST No.")]
        [StringLength(255)]
        public string GSTNo { get; set; }

        [Display(Name = "PANNo")]
        [StringLength(255)]
        public string PANNo { get; set; }

        [Display(Name = "Address")]
        [StringLength(4000)]
        [Required]
        public string Address { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public System.DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }

    }
    #endregion Customer Billing Address
}
