/*
 * Describes a vendor sourcing entry in two shapes. VenSourceModel is an unmapped class, and
 * VenSource maps to Tbl_VenSources with Id as its key and a GUID Id set in its constructor. Both
 * tie an EnqPId to a vendor, a quantity, a target price, email-send and notes strings, a Status
 * and audit stamps. Only the model has EnqAssignTo and SourcedDate, and only the entity has the
 * integer Ranking. Values in those fields are dropped or left at their defaults when data is
 * copied between the two classes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class VenSourceModel
    {
        /// <summary>
        /// Id stays null until it is set, because the model has no constructor.
        /// </summary>
        public string Id { get; set; }

        [Display(Name = "VSNo")]
        [StringLength(255)]
        public string VSNo { get; set; }

        [Display(Name = "EnqP Id")]
        [StringLength(255)]
        [Required()]
        public string EnqPId { get; set; }

        /// <summary>
        /// [Required] cannot fail on a double, so a quantity of 0 validates in both classes.
        /// </summary>
        [Display(Name = "Quantity")]
        [Required()]
        public double Quantity { get; set; }

        [Display(Name = "Target Price")]
        public double Price { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string Vendor { get; set; }

        [Display(Name = "Email Send")]
        [StringLength(255)]
        public string EmailSend { get; set; }

        [Display(Name = "EnqAssignTo")]
        [StringLength(255)]
        public string EnqAssignTo { get; set; }

        /// <summary>
        /// SourcedDate is a free string of up to 255 characters, not a DateTime, so no date parsing
        /// or range check applies to it.
        /// </summary>
        [Display(Name = "Sourced Date")]
        [StringLength(255)]
        public string SourcedDate { get; set; }
        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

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

    [Table("Tbl_VenSources")]
    public class VenSource
    {

        public VenSource()
        {
            Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "VSNo")]
        [StringLength(255)]
        public string VSNo { get; set; }

        [Display(Name = "EnqP Id")]
        [StringLength(255)]
        [Required()]
        public string EnqPId { get; set; }

        [Display(Name = "Quantity")]
        [Required()]
        public double Quantity { get; set; }

        [Display(Name = "Target Price")]
        public double Price { get; set; }

        [Display(Name = "Vendor")]
        [StringLength(255)]
        public string Vendor { get; set; }

        [Display(Name = "Email Send")]
        [StringLength(255)]
        public string EmailSend { get; set; }

        [Display(Name = "Notes")]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = "Status")]
        [StringLength(255)]
        public string Status { get; set; }

        /// <summary>
        /// Ranking is an int with no attribute beyond its display name, so it defaults to 0 and has
        /// no range limit. The model class has no matching field.
        /// </summary>
        [Display(Name = "Ranking")]
        public int Ranking { get; set; }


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
