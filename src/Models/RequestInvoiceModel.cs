/*
 * Holds the request-invoice fields with validation and display labels but no [Table] or [Key],
 * carrying every property of RequestInvoice plus SpcRemark, UnitId, Price and GST. There is no
 * constructor, so Id is null until assigned, unlike RequestInvoice, which generates a GUID.
 * PrdCtgryId is required here but optional in RequestInvoice, so an instance with no category
 * passes the entity's checks and fails this one's.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class RequestInvoiceModel
    {
        public string Id { get; set; }

        [Display(Name = ("Req Invoice No"))]
        [StringLength(255)]
        [Required]
        public string RInvoiceNo { get; set; }

        [Display(Name = ("VPO No"))]
        [StringLength(255)]
        public string VPONumber { get; set; }

        [Display(Name = ("PO Id"))]
        [StringLength(255)]
        [Required]
        public string POId { get; set; }

        [Display(Name = ("POP Id"))]
        [StringLength(255)]
        [Required]
        public string POPId { get; set; }

        [Display(Name = ("Customer Material Code"))]
        [StringLength(255)]
        public string CstMtrlCode { get; set; }

        [Display(Name = ("Product Name"))]
        [StringLength(255)]
        [Required]
        public string ProductId { get; set; }

        [Display(Name = ("Model No"))]
        [StringLength(255)]
        public string ModelNo { get; set; }

        [Display(Name = ("Product Category"))]
        [StringLength(255)]
        [Required]
        public string PrdCtgryId { get; set; }

        [Display(Name = ("HSN Code"))]
        [StringLength(255)]
        public string HSNCode { get; set; }

        [Display(Name = ("Brand"))]
        [StringLength(255)]
        [Required]
        public string BrandId { get; set; }

        [Display(Name = ("SKU No"))]
        [StringLength(255)]
        public string SKUNo { get; set; }

        /// <summary>
        /// SpcRemark allows up to 1000 characters, more than the 255 used by most strings here;
        /// Remarks below allows 4000.
        /// </summary>
        [Display(Name = ("Specification / Remark"))]
        [StringLength(1000)]
        public string SpcRemark { get; set; }

        /// <summary>
        /// Quantity is a double, so [Required] cannot reject it; an unset value is 0 and still
        /// passes.
        /// </summary>
        [Display(Name = ("Quantity"))]
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// UnitId is required but, unlike the other strings, has no length limit.
        /// </summary>
        [Display(Name = ("Unit"))]
        [Required]
        public string UnitId { get; set; }

        [Display(Name = ("Price"))]
        public double Price { get; set; }

        /// <summary>
        /// As with Quantity, [Required] on a double cannot fail, so a GST of 0 passes.
        /// </summary>
        [Display(Name = ("GST"))]
        [Required]
        public double GST { get; set; }

        [Display(Name = ("Remarks"))]
        [StringLength(4000)]
        public string Remarks { get; set; }

        /// <summary>
        /// ContactNo uses the same pattern as RequestInvoice, so a value accepted here, such as
        /// "+91 9876543210", is accepted there too.
        /// </summary>
        [Display(Name = ("Contact No"))]
        [StringLength(255)]

        [Required]
        [RegularExpression("^([0]|\\+91[\\-\\s]?)?[6789]\\d{9}$", ErrorMessage = "Invalid Mobile Number.")]
        public string ContactNo { get; set; }

        [Display(Name = ("Contact Person"))]
        [StringLength(255)]
        [Required]
        public string ContactPerson { get; set; }

        [Display(Name = ("Invoice Upload"))]
        [StringLength(255)]
        public string InvUpload { get; set; }

        [Display(Name = ("Notes"))]
        [StringLength(255)]
        public string Notes { get; set; }

        [Display(Name = ("Status"))]
        [StringLength(255)]
        public string Status { get; set; }

        [Display(Name = ("Created On"))]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = ("Created By"))]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = ("Modified On"))]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = ("Modified By"))]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
