/*
 * Defines two entities and one model. Uom maps to table Tbl_Uoms and CreditType to
 * Tbl_CreditTypes, and each gets a string primary key set to a new GUID in its constructor.
 * UomModel mirrors Uom's fields but has no table or key mapping and no constructor, so its Id
 * starts null. Each class has one required text field capped at 255 characters (UOM or CrdType),
 * an optional Status, and creation and modification stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_Uoms")]
    public class Uom
    {
        public Uom()
        {
            // Guid.NewGuid returns a new value on each call, so every fresh Uom already holds its
            // own 36-character key.
            Id = Convert.ToString(Guid.NewGuid()) ?? "";
        }
        [Key]
        public string Id { get; set; }
        [Display(Name = "Unit of Measure")]
        [StringLength(255), Required]
        public string UOM { get; set; }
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

    [Table("Tbl_CreditTypes")]
    public class CreditType
    {
        public CreditType()
        {
            Id = Convert.ToString(Guid.NewGuid()) ?? "";
        }
        [Key]
        public string Id { get; set; }
        /// <summary>
        /// CrdType is required, so null, empty or whitespace-only text fails validation, and
        /// anything longer than 255 characters fails the length check.
        /// </summary>
        [Display(Name = "Credit Type")]
        [StringLength(255), Required]
        public string CrdType { get; set; }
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

    /// <summary>
    /// Carries the same UOM and Status rules as Uom, so a value that validates here also passes
    /// Uom's attribute checks.
    /// </summary>
    public class UomModel
    {
        public string Id { get; set; }
        [Display(Name = "Unit of Measure")]
        [StringLength(255), Required]
        public string UOM { get; set; }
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
