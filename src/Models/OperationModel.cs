/*
 * Represents an operation type in two forms: OperationModel, a plain carrier with validation
 * attributes for views, and Operation, the table-mapped entity whose Id is the key. OperationType
 * is the only required value, every string is limited to 255 characters, and the audit fields hold
 * who created and last changed the row and when.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Operation
    /// </summary>
    public class OperationModel
    {
        public string Id { get; set; }

        /// <summary>
        /// Display supplies the label shown for this field, and Required also rejects
        /// whitespace-only input.
        /// </summary>
        [Display(Name = "Operation Type")]
        [StringLength(255)]
        [Required]
        public string OperationType { get; set; }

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

    [Table("Tbl_Operations")]
    public class Operation
    {
        public Operation()
        {
            // Guid.NewGuid gives a random value whose default ToString form is 32 hex digits in
            // hyphenated groups, and that text is used here as the string key.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Operation Type")]
        [StringLength(255)]
        [Required]
        public string OperationType { get; set; }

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
