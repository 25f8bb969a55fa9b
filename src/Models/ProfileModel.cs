/*
 * Holds a person's profile fields with validation rules and no constructor, so Id, LId and every
 * string start null. Text fields are capped at 255 characters, except Pincode at 8 and the two
 * mobile numbers at 15. Email must be a well-formed address when one is given. Nothing is marked
 * Required, and the length, pattern and email checks all let null pass, so each rule applies only
 * to values that are supplied.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class ProfileModel
    {
        public string Id { get; set; }
        public string LId { get; set; }
        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        public string VendorCode { get; set; }
        [Display(Name = "Company Name")]
        [StringLength(255)]
        public string CompanyName { get; set; }
        [Display(Name = "First Name")]
        [StringLength(255)]
        public string FirstName { get; set; }
        [Display(Name = "Last Name")]
        [StringLength(255)]
        public string LastName { get; set; }
        [Display(Name = "Father Name")]
        [StringLength(255)]
        public string FatherName { get; set; }
        /// <summary>
        /// DOB is held as a string. The DataType attribute marks it as a date for display and
        /// editing, but the value is never converted to a DateTime here.
        /// </summary>
        [Display(Name = "Date of Birth")]
        [DataType(DataType.Date, ErrorMessage = "Invalid date format.")]
        public string DOB { get; set; }
        /// <summary>
        /// The pattern allows an optional prefix of 0 or +91, the latter optionally followed by a
        /// hyphen or space. It then needs a digit from 6 to 9 and nine more digits. A ten-digit
        /// number starting with 5 fails, and +91- followed by ten digits is 14 characters, inside
        /// the 15 limit. An empty value passes the pattern check.
        /// </summary>
        [Display(Name = "Mobile No. 1")]
        [StringLength(15)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo1 { get; set; }
        [Display(Name = "Mobile No. 2")]
        [StringLength(15)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo2 { get; set; }
        [Display(Name = "Email")]
        [StringLength(255)]
        [EmailAddress]
        public string Email { get; set; }
        [Display(Name = "Address Line 1")]
        [StringLength(255)]
        public string AddressLine1 { get; set; }
        [Display(Name = "Address Line 2")]
        [StringLength(255)]
        public string AddressLine2 { get; set; }
        [Display(Name = "City")]
        [StringLength(255)]
        public string City { get; set; }
        [Display(Name = "State")]
        [StringLength(255)]
        public string State { get; set; }
        [Display(Name = "Pincode")]
        [StringLength(8)]
        public string Pincode { get; set; } 
        [Display(Name = "Image")]
        [StringLength(255)]
        public string Image { get; set; } 
        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }
        public string Act { get; set; }
        [Display(Name = "Employee Name")]
        [StringLength(255)]
        public string EmpName { get; set; }
    }
}
