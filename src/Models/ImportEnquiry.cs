/*
 * Pairs an input model and a table entity for an enquiry spreadsheet record. Both hold a required
 * EnquiryExcel string of up to 255 characters, a status and audit fields. Only ImportEnquiry is
 * mapped to a table, Tbl_ImportEnquiries, and only it assigns its own GUID id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// No constructor sets Id, so it is null until assigned.
    /// </summary>
    public class ImportEnquiryModel
    {
        #region Model

        public string Id { get; set; }

        /// <summary>
        /// A value longer than 255 characters fails validation, as does a missing one.
        /// </summary>
        [Display(Name = "Enquiry Excel")]
        [StringLength(255)]
        [Required]
        public string EnquiryExcel { get; set; }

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

        #endregion
    }

    [Table("Tbl_ImportEnquiries")]
    public class ImportEnquiry
    {
        /// <summary>
        /// Each instance gets a new GUID string as its key at construction. SysCreated and
        /// SysModified stay at DateTime.MinValue, since [DefaultValue] does not assign them.
        /// </summary>
        public ImportEnquiry()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Enquiry Excel")]
        [StringLength(255)]
        [Required]
        public string EnquiryExcel { get; set; }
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
