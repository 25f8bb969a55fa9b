/*
 * Defines the employee entity mapped to DNEmployees, with data-annotation rules for required
 * fields, lengths, phone numbers and email. A constructor gives each instance a GUID key. The
 * caller fills the remaining properties, and the audit stamps stay at their defaults until set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("DNEmployees")]
    public class Employee
    {
        /// <summary>
        /// Id is assigned a new GUID string here, so a new Employee has its key before any save.
        /// </summary>
        public Employee()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// LId has no attributes, so it is optional and has no length cap.
        /// </summary>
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
        /// DOB and DOJ are non-nullable DateTime values, so [Required] is met even when they are
        /// unset and hold DateTime.MinValue. [DataType(Date)] marks them as date-only for display
        /// and editing.
        /// </summary>
        [Display(Name = "Date of Birth")]
        [Required]
        [DataType(DataType.Date , ErrorMessage = "Invalid date format.")]
        public DateTime DOB { get; set; }

        [Display(Name = "Date of Joining")]
        [Required]
        [DataType(DataType.Date, ErrorMessage = "Invalid date format.")]
        public DateTime DOJ { get; set; }

        /// <summary>
        /// The pattern allows an optional leading "0" or "+91", with an optional hyphen or space
        /// after "+91", then a digit from 6 to 9 and nine more digits. "9876543210", "09876543210"
        /// and "+91-9876543210" pass, while "5876543210" fails on its first digit. The longest
        /// match is 14 characters, which fits the 15-character cap.
        /// </summary>
        [Display(Name = "Mobile No. 1")]
        [StringLength(15)]
        [Required]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string MobileNo1 { get; set; }

        /// <summary>
        /// Without [Required], a null or empty MobileNo2 passes, because [RegularExpression] only
        /// checks non-empty values.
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
        /// Pincode is capped at 8 characters and has no format pattern.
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
