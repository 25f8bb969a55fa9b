/*
 * Captures a trade type in TradeTypeModel, which carries labels and validation for views, and in
 * TradeType, the table-mapped entity with Id as primary key. The two share every property: TrdType
 * is required, Status is optional, strings are limited to 255 characters, and the audit fields
 * note creation and modification.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Trade Type
    /// </summary>
    public class TradeTypeModel
    {
        /// <summary>
        /// This Id has no generated value or key attribute.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Trade Type")]
        [StringLength(255)]
        [Required]
        public string TrdType { get; set; }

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

    [Table("Tbl_TradeTypes")]
    public class TradeType
    {
        public TradeType()
        {
            // Each new TradeType receives a random GUID in hyphenated text form as its key.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        /// <summary>
        /// Required treats empty and whitespace-only strings as missing.
        /// </summary>
        [Display(Name = "Trade Type")]
        [StringLength(255)]
        [Required]
        public string TrdType { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// This is a value type, so an unset date is DateTime.MinValue, not null.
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
