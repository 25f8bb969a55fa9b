/*
 * Defines an industry-type record in two shapes. IndustryTypeModel is an unmapped class, and
 * IndustryType maps to Tbl_IndustryTypes with Id as its key. Both carry the IndType name, a Status
 * string and audit stamps. They differ only in the table and key attributes and in IndustryType
 * setting its own GUID Id.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class IndustryTypeModel
    {
        /// <summary>
        /// Id is null on a new model because nothing generates it here, unlike IndustryType, whose
        /// constructor fills Id.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "Industry Type")]
        [StringLength(255)]
        [Required()]
        public string IndType { get; set; }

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

    [Table("Tbl_IndustryTypes")]
    public class IndustryType
    {
        /// <summary>
        /// Sets a new GUID string as Id, so an instance built without a caller-supplied key still
        /// has a distinct primary key.
        /// </summary>
        public IndustryType()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Industry Type")]
        [StringLength(255)]
        [Required()]
        public string IndType { get; set; }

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
