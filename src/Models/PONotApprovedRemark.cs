/*
 * Holds a remark recorded against a purchase order entry when it is not approved, in the same
 * shape as the enquiry remark. It has a GUID key from the constructor, a required link value, a
 * required remark of up to 5000 characters and audit fields.
 */
namespace Vendor_Zenrino.Models
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System;

    [Table("Tbl_PONotApprovedRemarks")]
    public class PONotApprovedRemark
    {
        public PONotApprovedRemark()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// This is only a string value; no navigation property or ForeignKey attribute is declared,
        /// so nothing here ties it to another row.
        /// </summary>
        [StringLength(255), Display(Name = "POPId"), Required]
        public string POPId { get; set; }

        [StringLength(5000), Display(Name = "Remark"), Required]
        public string Remark { get; set; }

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
