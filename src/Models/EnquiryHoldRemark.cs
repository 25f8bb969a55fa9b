/*
 * Maps the Tbl_EnquiryHoldRemarks table. Each row attaches a remark of up to 5000 characters to an
 * EnqPId string, with a boolean Status and audit stamps, and the constructor sets a new
 * GUID-string Id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_EnquiryHoldRemarks")]
    public class EnquiryHoldRemark
    {
        public EnquiryHoldRemark()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "EnqPId")]
        [StringLength(255)]
        [Required()]
        public string EnqPId { get; set; }

        [Display(Name = "Remark")]
        [StringLength(5000)]
        [Required()]
        public string Remark { get; set; }

        /// <summary>
        /// Status is a bool here, unlike the string Status on the other entities. [Required] never
        /// fails on a bool, so a new remark still validates while Status is false.
        /// </summary>
        [Display(Name = "Status")]
        [Required()]
        public bool Status { get; set; }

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
