/*
 * Stores a customer's billing address in Tbl_CustomerBillingAddress, keyed by its own GUID string
 * and tied to a customer only through the int CustomerId, with location, tax numbers, a long
 * address text and audit stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_CustomerBillingAddress")]

    public class CustomerBillingAddress
    {
        public CustomerBillingAddress()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// No navigation property or foreign-key attribute is declared, so the link is just a
        /// matching number, and nothing here stops several address rows from sharing one
        /// CustomerId.
        /// </summary>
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
        /// Kept as text so any leading zeros survive, but length is the only check.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(255)]
        [Required]
        public string Pincode { get; set; }

        [Display(Name = "GST No.")]
        [StringLength(255)]
        public string GSTNo { get; set; }

        [Display(Name = "PANNo")]
        [StringLength(255)]
        public string PANNo { get; set; }

        /// <summary>
        /// Address allows up to 4000 characters, far above the 255 used for the other text fields.
        /// </summary>
        [Display(Name = "Address")]
        [StringLength(4000)]
        [Required]
        public string Address { get; set; }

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
