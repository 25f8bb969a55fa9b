/*
 * Form model for vendor sign-up, validated through data annotations that MVC model binding checks.
 * Required fields must be present, StringLength caps most text at 255 characters, and Email,
 * Password, ConfirmPassword and MobileNo carry extra format or match rules. The Display names
 * become the field labels and fill the {0} in error messages.
 */
using System.ComponentModel.DataAnnotations;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.ViewModels
{
    public class RegisterVendorViewModel
    {
        [Required]
        [Display(Name = "UserId / Email")]
        [EmailAddress]
        public string Email { get; set; }

        /// <summary>
        /// The placeholders fill as {0} for the display name and {2} for the minimum length. A
        /// five-character entry gives "The Password must be at least 6 characters long.", and an
        /// entry over 100 characters also fails.
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessage = "The {0} must be at least {2} characters long.", MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        /// <summary>
        /// Compare marks the model invalid when this value differs from Password.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "Confirm password")]
        [Compare("Password", ErrorMessage = "The password and confirmation password do not match.")]
        public string ConfirmPassword { get; set; }

        [Display(Name = "First Name")]
        [StringLength(255)]
        [Required]
        public string FName { get; set; }

        [Display(Name = "Last Name")]
        [StringLength(255)]
        [Required]
        public string LName { get; set; }

        [Display(Name = "Company Name")]
        [StringLength(255)]
        [Required]
        public string CompanyName { get; set; }

        /// <summary>
        /// Accepts ten digits starting with 6 to 9, optionally preceded by a single 0, or by +91
        /// with an optional hyphen or space. For example, "9876543210", "09876543210" and
        /// "+91-9876543210" pass, while "5876543210" or a nine-digit number fail.
        /// </summary>
        [Display(Name = "Mobile No.")]
        [StringLength(255)]
        [RegularExpression(@"^([0]|\+91[\-\s]?)?[6789]\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        [Required]
        public string MobileNo { get; set; }

        /// <summary>
        /// WebsiteUrl, Category and Brand lack Required, so they may be left blank. Only their
        /// length is checked.
        /// </summary>
        [Display(Name = "Website URL")]
        [StringLength(255)]
        public string WebsiteUrl { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string City { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        [Display(Name = "Category")]
        [StringLength(255)]
        public string Category { get; set; }

        [Display(Name = "Brand")]
        [StringLength(255)]
        public string Brand { get; set; }

        [Display(Name = "PAN")]
        [StringLength(255)]
        [Required]
        public string PAN { get; set; }

        [Display(Name = "GSTIN")]
        [StringLength(255)]
        [Required]
        public string GSTIN { get; set; }
    }
}
