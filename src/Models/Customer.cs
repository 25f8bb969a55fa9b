/*
 * Holds one stored customer row in Tbl_Customers, with location, group, industry and turnover text
 * plus audit stamps; the string GUID Id is the key, while the separate int CustomerId is what
 * billing address rows carry.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Customers")]
    public class Customer
    {
        public Customer()
        {
            // The GUID string is assigned at construction so a row has a key before it is added,
            // and anything that sets Id afterwards overwrites it.
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required can't catch a missing number here because an int is never null, so a CustomerId
        /// of 0 still passes validation.
        /// </summary>
        [Display(Name = "CustomerId")]
        [Required]
        public int CustomerId { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string CountryId { get; set; }

        [Display(Name = "Region")]
        [StringLength(255)]
        [Required]
        public string Region { get; set; }


        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string State { get; set; }

        /// <summary>
        /// GroupName is plain text, and nothing in this class ties it to a CompanyGroup row.
        /// </summary>
        [Display(Name = "Group Name")]
        [StringLength(255)]
        [Required]
        public string GroupName { get; set; }

        [Display(Name = "Customer/Company/Plant Name")]
        [StringLength(255)]
        [Required]
        public string CompanyName { get; set; }

        [Display(Name = "Industry Type")]
        [StringLength(255)]
        [Required]
        public string IndType { get; set; }

        [Display(Name = "Nature of Industry")]
        [StringLength(255)]
        [Required]
        public string IndNature { get; set; }

        [Display(Name = "CIN No")]
        [StringLength(255)]
        public string CINNo { get; set; }

        /// <summary>
        /// Turnover is text, so the 255-character limit is its only check and a value like "abc" is
        /// accepted.
        /// </summary>
        [Display(Name = "Turnover")]
        [StringLength(255)]
        [Required]
        public string Turnover { get; set; }

        [Display(Name = "Assign User")]
        [StringLength(255)]
        public string AssignUser { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// DefaultValue does not initialise the property, so until it is assigned SysCreated holds
        /// DateTime.MinValue.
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
}
