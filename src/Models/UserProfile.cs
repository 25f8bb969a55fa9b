/*
 * Holds two parallel shapes of a user profile. UserProfile is the Entity Framework entity stored
 * in Tbl_UserProfiles, and UserProfileModel repeats its fields for validation, adding mobile
 * number checks the entity lacks. Only UserProfile has a DbSet in ApplicationDbContext, and only
 * it gets its key from a constructor.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_UserProfiles")]
    public class UserProfile
    {
        /// <summary>
        /// Each new profile gets a fresh GUID string key; when Entity Framework loads a row, the
        /// stored Id overwrites it.
        /// </summary>
        public UserProfile()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// LId has no length limit or validation, unlike the other text fields here.
        /// </summary>
        [Display(Name = "User Id")]
        public string LId { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only codes during validation, and
        /// StringLength(255) both caps input and sets the column width.
        /// </summary>
        [Display(Name = "Code")]
        [StringLength(255)]
        [Required]
        public string SVCode { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Company Name")]
        [StringLength(255)]
        public string CompanyName { get; set; }

        [Display(Name = "Designation")]
        [StringLength(255)]
        public string Designation { get; set; }

        [Display(Name = "Employee Type")]
        [StringLength(255)]
        public string EmpType { get; set; }

        [Display(Name = "Mobile No. 1")]
        [StringLength(255)]
        public string MobileNo1 { get; set; }

        [Display(Name = "Mobile No. 2")]
        [StringLength(255)]
        public string MobileNo2 { get; set; }

        [Display(Name = "Email")]
        [StringLength(255)]
        public string Email { get; set; }

        [Display(Name = "Profile Image")]
        [StringLength(255)]
        public string ProfileImage { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DateTime is a value type, so an unset SysCreated holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    public class UserProfileModel
    {
        /// <summary>
        /// There is no constructor here, so Id stays null until a caller sets it.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "User Id")]
        public string LId { get; set; }

        [Display(Name = "Code")]
        [StringLength(255)]
        [Required]
        public string SVCode { get; set; }

        [Display(Name = "Name")]
        [StringLength(255)]
        [Required]
        public string Name { get; set; }

        [Display(Name = "Company Name")]
        [StringLength(255)]
        public string CompanyName { get; set; }

        [Display(Name = "Designation")]
        [StringLength(255)]
        public string Designation { get; set; }

        [Display(Name = "Employee Type")]
        [StringLength(255)]
        public string EmpType { get; set; }

        /// <summary>
        /// The pattern allows an optional leading 0 or +91, optionally followed by a hyphen or
        /// space, then a digit from 6 to 9 and nine more digits. "+91 9876543210" and "09876543210"
        /// pass, while "5876543210" fails.
        /// </summary>
        [Display(Name = "Mobile No. 1")]
        [StringLength(255)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo1 { get; set; }

        /// <summary>
        /// RegularExpressionAttribute accepts null or empty input, so MobileNo2 may be left blank,
        /// but a filled value must still match.
        /// </summary>
        [Display(Name = "Mobile No. 2")]
        [StringLength(255)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo2 { get; set; }

        [Display(Name = "Email")]
        [StringLength(255)]
        public string Email { get; set; }

        [Display(Name = "Profile Image")]
        [StringLength(255)]
        public string ProfileImage { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [StringLength(255)]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
