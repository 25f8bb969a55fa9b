/*
 * Holds one employee record along with the labels and validation rules that the data annotations
 * apply to it. The code, names, designation, FatherName, both dates and the first mobile number
 * are required. The remaining contact, address and identity-document fields are optional and only
 * length-limited. Every field is a string, so dates and numbers stay as the posted text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class EmployeeModel
    {
        /// <summary>
        /// Id, LId and Act carry no attributes, so validation never checks them.
        /// </summary>
        public string Id { get; set; }
        public string LId { get; set; }

        [Display(Name = "Employee Code")]
        [StringLength(255)]
        [Required]
        public string EmployeeCode { get; set; }

        [Display(Name = "First Name")]
        [StringLength(255)]
        [Required]
        public string FirstName { get; set; }

        [Display(Name = "Last Name")]
        [StringLength(255)]
        [Required]
        public string LastName { get; set; }

        [Display(Name = "Designation")]
        [StringLength(255)]
        [Required]
        public string Designation { get; set; }

        [Display(Name = "Father Name")]
        [Required]
        [StringLength(255)]
        public string FatherName { get; set; }

        /// <summary>
        /// Kept as text: DataType only tags the value as a date for editors and display templates
        /// and does not parse it.
        /// </summary>
        [Display(Name = "Date of Birth")]
        [Required]
        [DataType(DataType.Date, ErrorMessage = "Invalid date format.")]
        public string DOB { get; set; }

        [Display(Name = "Date of Joining")]
        [Required]
        [DataType(DataType.Date, ErrorMessage = "Invalid date format.")]
        public string DOJ { get; set; }

        /// <summary>
        /// The pattern accepts ten digits starting with 6 to 9, optionally preceded by a 0 or by
        /// +91 and then an optional hyphen or space. '+91-9876543210' is the longest accepted form
        /// at 14 characters, so the 15-character limit never rejects a value the pattern accepts.
        /// '5876543210' fails on its first digit.
        /// </summary>
        [Display(Name = "Mobile No. 1")]
        [StringLength(15)]
        [Required]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo1 { get; set; }

        /// <summary>
        /// Same pattern as MobileNo1 but not required; an empty or missing value passes, since the
        /// regular-expression check skips it.
        /// </summary>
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

        [Display(Name = "Country")]
        [StringLength(255)]
        public string Country { get; set; }

        /// <summary>
        /// Only the length is checked, up to 8 characters; nothing requires digits.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(8)]
        public string Pincode { get; set; }

        [Display(Name = "Image")]
        [StringLength(255)]
        public string Image { get; set; }

        [Display(Name = "Id Type")]
        [StringLength(255)]
        public string IdType { get; set; }

        [Display(Name = "Id No")]
        [StringLength(255)]
        public string IdNo { get; set; }

        [Display(Name = "Id Attachment")]
        [StringLength(255)]
        public string IdAttachment { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }
        public string Act { get; set; }

        [Display(Name = "Employee Name")]
        [StringLength(255)]
        public string EmpName { get; set; }
    }
}
