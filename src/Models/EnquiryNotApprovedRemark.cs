/*
 * Defines the stored row for a remark attached to an enquiry entry when it is not approved. A new
 * instance carries its own GUID key, and the attributes supply the table name, length limits,
 * required checks and form labels.
 */
namespace Vendor_Zenrino.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System;

    [Table("Tbl_EnquiryNotApprovedRemarks")]
    public class EnquiryNotApprovedRemark
    {
        /// <summary>
        /// Each new instance gets a fresh 36-character GUID string as its key, so callers need not
        /// assign Id before saving.
        /// </summary>
        public EnquiryNotApprovedRemark()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        [StringLength(255), Display(Name = "EnqPId"), Required]
        public string EnqPId { get; set; }

        [StringLength(5000), Display(Name = "Remark"), Required]
        public string Remark { get; set; }

        /// <summary>
        /// A bool always holds a value, so Required is met even when Status is false.
        /// </summary>
        [Display(Name = "Status"), Required]
        public bool Status { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Created On")]
        public DateTime SysCreated { get; set; }

        [StringLength(255), Display(Name = "Created By")]
        public string SysCreator { get; set; }

        [DefaultValue(typeof(DateTime))][Display(Name = "Modified On")]
        public DateTime SysModified { get; set; }

        [StringLength(255), Display(Name = "Modified By")]
        public string SysModifier { get; set; }
    }
}
