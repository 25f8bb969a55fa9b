/*
 * Defines an input model and a table entity with the same fields: a credit note terms text, its
 * status and audit stamps. CreditNoteTermModel has no key or table mapping. CreditNoteTerm is
 * mapped to Tbl_CreditNoteTerms and gives itself a GUID id when it is constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Id is a plain property with no initial value, so it stays null unless the caller assigns it.
    /// </summary>
    public class CreditNoteTermModel
    {
        #region Model

        public string Id { get; set; }

        [Display(Name = "Credit Note Terms")]
        [StringLength(255)]
        [Required]
        public string CrdNotTrms { get; set; }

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

    [Table("Tbl_CreditNoteTerms")]
    public class CreditNoteTerm
    {
        /// <summary>
        /// A fresh GUID string is assigned at construction, so a new row has its key before it is
        /// saved. SysCreated and SysModified still start at DateTime.MinValue because
        /// [DefaultValue] does not set them.
        /// </summary>
        public CreditNoteTerm()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }
        [Display(Name = "Credit Note Terms")]
        [StringLength(255)]
        [Required]
        public string CrdNotTrms { get; set; }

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
