/*
 * Defines pairs of form-facing model classes and Entity Framework entity classes for four kinds of
 * vendor data: extra documents, bank details, credit terms and tax identifiers. It also defines a
 * contact form model and a product spreadsheet entity. The ...Model classes carry data annotations
 * that ASP.NET MVC uses for labels and validation. The entities repeat the same fields and
 * attributes and are mapped to tables through their Table attribute. Each entity gives itself a
 * new GUID string as its primary key when constructed, while the model classes leave Id null.
 * Every record is tied to a vendor only through the VendorCode string; no foreign keys or
 * navigation properties are declared.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using System.Linq.Expressions;

namespace Vendor_Zenrino.Models
{
    /// <summary>
    /// Form-side twin of VendorAdtlInfo with the same properties. It has no constructor and no Key
    /// attribute, so Id stays null unless a caller or the model binder sets it. Copying a null Id
    /// onto an entity would replace that entity's generated key.
    /// </summary>
    public class VendorAdtlInfoModel
    {
        public string Id { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only input under MVC validation.
        /// StringLength(255) sets only a maximum, so a single character passes.
        /// </summary>
        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        /// <summary>
        /// The four document fields have no StringLength, so nothing in this class bounds their
        /// size.
        /// </summary>
        [Display(Name = "Shops and Establishment Certificate")]
        public string ShpEstbCert { get; set; }

        [Display(Name = "Authorised Dealer Proof")]
        public string AuthDlrPrf { get; set; }

        [Display(Name = "Copy of Partnership Deed, COI")]
        public string CpyPrtnDeedCOI { get; set; }

        [Display(Name = "MSME Registration Certificate")]
        public string MSMERegsCert { get; set; }

        /// <summary>
        /// DefaultValue is metadata only and does not initialise the property. Because DateTime is
        /// a non-nullable value type, an unset SysCreated holds default(DateTime), the earliest
        /// representable value, rather than the current time.
        /// </summary>
        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        [Display(Name = "Created By")]
        [StringLength(255)]
        public string SysCreator { get; set; }

        /// <summary>
        /// Nothing here updates SysModified when the record changes; it keeps whatever value the
        /// caller assigns.
        /// </summary>
        [Display(Name = "Modified On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysModified { get; set; }

        [Display(Name = "Modified By")]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }

    /// <summary>
    /// Entity Framework maps this class to the table named in the Table attribute. The StringLength
    /// values also become column widths. Required makes VendorCode a non-nullable column, and the
    /// context checks it again when saving.
    /// </summary>
    [Table("Tbl_VendorAdtlInfos")]
    public class VendorAdtlInfo
    {
        /// <summary>
        /// Every instance gets a fresh key, whether it is created by application code, by model
        /// binding or by Entity Framework when loading a row. A loaded row's Id or a posted Id is
        /// assigned after construction and overwrites the generated one.
        /// </summary>
        public VendorAdtlInfo()
        {
            // Guid.ToString() uses the default format: 32 hex digits in five hyphen-separated
            // groups, 36 characters in all.
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        /// <summary>
        /// Key makes this string the primary key. The database does not generate string keys, which
        /// is why the constructor supplies one.
        /// </summary>
        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        /// <summary>
        /// Without StringLength, Entity Framework maps these document columns with no maximum
        /// length.
        /// </summary>
        [Display(Name = "Shops and Establishment Certificate")]
        public string ShpEstbCert { get; set; }

        [Display(Name = "Authorised Dealer Proof")]
        public string AuthDlrPrf { get; set; }

        [Display(Name = "Copy of Partnership Deed, COI")]
        public string CpyPrtnDeedCOI { get; set; }

        [Display(Name = "MSME Registration Certificate")]
        public string MSMERegsCert { get; set; }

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
    /// Bank form model. Unlike the VendorBank entity, it marks BankId, AccountNo, IFSCCode and
    /// BeneficiaryName as Required. Form validation therefore enforces these fields, while the
    /// entity on its own accepts them blank.
    /// </summary>
    public class VendorBankModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Bank Id")]
        [StringLength(255)]
        [Required]
        public string BankId { get; set; }

        /// <summary>
        /// The account number is held as text, so leading zeros survive. Only presence and maximum
        /// length are checked, not whether it is all digits.
        /// </summary>
        [Display(Name = "Account Number")]
        [StringLength(255)]
        [Required]
        public string AccountNo { get; set; }

        [Display(Name = "IFSC Code")]
        [StringLength(255)]
        [Required]
        public string IFSCCode { get; set; }

        [Display(Name = "Beneficiary Name")]
        [StringLength(255)]
        [Required]
        public string BeneficiaryName { get; set; }

        /// <summary>
        /// CanChqImage has no length limit, unlike the text fields around it.
        /// </summary>
        [Display(Name = "Cancelled Cheque Image")]
        public string CanChqImage { get; set; }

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
    /// Contact form with three parallel address blocks, prefixed Pick, Bil and Ret, each carrying
    /// the same fields and rules. The Display names repeat across the blocks, so generated labels
    /// alone do not tell the blocks apart. Views need to group the blocks themselves.
    /// </summary>
    public class VendorContactModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Address Line 1")]
        [StringLength(4000)]
        [Required]
        public string PickAddrLin1 { get; set; }

        [Display(Name = "Address Line 2")]
        [StringLength(4000)]
        public string PickAddrLin2 { get; set; }

        /// <summary>
        /// StringLength(15) caps the contact number at 15 characters but sets no minimum or format,
        /// so letters and symbols pass.
        /// </summary>
        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [Required]
        public string PickContact1 { get; set; }

        [Display(Name = "Contact 2")]
        [StringLength(15)]
        public string PickContact2 { get; set; }

        /// <summary>
        /// Only presence and length are checked; no email-format attribute is applied.
        /// </summary>
        [Display(Name = "Email")]
        [StringLength(255)]
        [Required]
        public string PickEmail { get; set; }

        [Display(Name = "Landmark")]
        [StringLength(4000)]
        public string PickLandmark { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string PickCity { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string PickState { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string PickCountry { get; set; }

        /// <summary>
        /// The pincode accepts up to 10 characters of any content; a 6-character value and a
        /// 10-character value both pass.
        /// </summary>
        [Display(Name = "Pincode")]
        [StringLength(10)]
        [Required]
        public string PickPincode { get; set; }

        [Display(Name = "Address Line 1")]
        [StringLength(4000)]
        [Required]
        public string BilAddrLin1 { get; set; }

        [Display(Name = "Address Line 2")]
        [StringLength(4000)]
        public string BilAddrLin2 { get; set; }

        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [Required]
        public string BilContact1 { get; set; }

        [Display(Name = "Contact 2")]
        [StringLength(15)]
        public string BilContact2 { get; set; }

        [Display(Name = "Email")]
        [StringLength(255)]
        [Required]
        public string BilEmail { get; set; }

        [Display(Name = "Landmark")]
        [StringLength(4000)]
        public string BilLandmark { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string BilCity { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string BilState { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string BilCountry { get; set; }

        [Display(Name = "Pincode")]
        [StringLength(10)]
        [Required]
        public string BilPincode { get; set; }

        /// <summary>
        /// The Ret block follows the same required and optional split with the same length limits.
        /// </summary>
        [Display(Name = "Address Line 1")]
        [StringLength(4000)]
        [Required]
        public string RetAddrLin1 { get; set; }

        [Display(Name = "Address Line 2")]
        [StringLength(4000)]
        public string RetAddrLin2 { get; set; }

        [Display(Name = "Contact 1")]
        [StringLength(15)]
        [Required]
        public string RetContact1 { get; set; }

        [Display(Name = "Contact 2")]
        [StringLength(15)]
        public string RetContact2 { get; set; }

        [Display(Name = "Email")]
        [StringLength(255)]
        [Required]
        public string RetEmail { get; set; }

        [Display(Name = "Landmark")]
        [StringLength(4000)]
        public string RetLandmark { get; set; }

        [Display(Name = "City")]
        [StringLength(255)]
        [Required]
        public string RetCity { get; set; }

        [Display(Name = "State")]
        [StringLength(255)]
        [Required]
        public string RetState { get; set; }

        [Display(Name = "Country")]
        [StringLength(255)]
        [Required]
        public string RetCountry { get; set; }

        [Display(Name = "Pincode")]
        [StringLength(10)]
        [Required]
        public string RetPincode { get; set; }

        /// <summary>
        /// The audit fields carry no Required attribute, so validation passes when they are unset;
        /// SysCreated then holds default(DateTime).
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

    /// <summary>
    /// Credit terms form model. Only VendorCode is required, and every credit field is optional
    /// text of at most 255 characters, except SpecialTerms.
    /// </summary>
    public class VendorCreditModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Security Account")]
        [StringLength(255)]
        public string SecurityAccount { get; set; }

        /// <summary>
        /// CreditDays and Amount are strings, so "30" and "1,500.00" both pass. Nothing here parses
        /// or range-checks them, so any arithmetic must first convert them.
        /// </summary>
        [Display(Name = "Credit Days")]
        [StringLength(255)]
        public string CreditDays { get; set; }

        [Display(Name = "Amount")]
        [StringLength(255)]
        public string Amount { get; set; }

        [Display(Name = "Credit Type")]
        [StringLength(255)]
        public string CreditType { get; set; }

        [Display(Name = "Payment Initiation Form")]
        [StringLength(255)]
        public string PayInitForm { get; set; }

        [Display(Name = "Credit Note Terms")]
        [StringLength(255)]
        public string CreditNoteTerms { get; set; }

        /// <summary>
        /// SpecialTerms allows up to 4000 characters, the longest limit in the credit record.
        /// </summary>
        [Display(Name = "Special Terms")]
        [StringLength(4000)]
        public string SpecialTerms { get; set; }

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
    /// Entity twin of VendorCreditModel with the same field rules, so form validation and save-time
    /// validation agree for this pair.
    /// </summary>
    [Table("Tbl_VendorCredits")]
    public class VendorCredit
    {
        /// <summary>
        /// Same key-generation pattern as VendorAdtlInfo: a new GUID string that any loaded or
        /// posted Id overwrites.
        /// </summary>
        public VendorCredit()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Security Account")]
        [StringLength(255)]
        public string SecurityAccount { get; set; }

        [Display(Name = "Credit Days")]
        [StringLength(255)]
        public string CreditDays { get; set; }

        [Display(Name = "Amount")]
        [StringLength(255)]
        public string Amount { get; set; }

        [Display(Name = "Credit Type")]
        [StringLength(255)]
        public string CreditType { get; set; }

        [Display(Name = "Payment Initiation Form")]
        [StringLength(255)]
        public string PayInitForm { get; set; }

        [Display(Name = "Credit Note Terms")]
        [StringLength(255)]
        public string CreditNoteTerms { get; set; }

        [Display(Name = "Special Terms")]
        [StringLength(4000)]
        public string SpecialTerms { get; set; }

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
    /// Bank entity. Only VendorCode carries Required, so BankId, AccountNo, IFSCCode and
    /// BeneficiaryName map to nullable columns and pass save-time validation when empty.
    /// </summary>
    [Table("Tbl_VendorBanks")]
    public class VendorBank
    {
        /// <summary>
        /// A new GUID string becomes the default key for each bank row.
        /// </summary>
        public VendorBank()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "Bank Id")]
        [StringLength(255)]
        public string BankId { get; set; }

        [Display(Name = "Account Number")]
        [StringLength(255)]
        public string AccountNo { get; set; }

        [Display(Name = "IFSC Code")]
        [StringLength(255)]
        public string IFSCCode { get; set; }

        [Display(Name = "Beneficiary Name")]
        [StringLength(255)]
        public string BeneficiaryName { get; set; }

        [Display(Name = "Cancelled Cheque Image")]
        public string CanChqImage { get; set; }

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
    /// One row per product spreadsheet entry for a vendor. PrdExcel is required and limited to 255
    /// characters. Remark and Status are free text; no fixed set of status values is declared here.
    /// </summary>
    [Table("Tbl_ProductExcels")]
    public class ProductExcel
    {
        /// <summary>
        /// The GUID key is generated here as for the other entities.
        /// </summary>
        public ProductExcel()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        /// <summary>
        /// Unlike the document fields of VendorAdtlInfo, this reference is capped at 255
        /// characters, both under validation and as a column width.
        /// </summary>
        [Display(Name = "Product Excel")]
        [StringLength(255)]
        [Required]
        public string PrdExcel { get; set; }

        [Display(Name = "Remark")]
        [StringLength(255)]
        public string Remark { get; set; }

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
    /// Tax form model. PANNo and GSTIN are required with StringLength(10) and StringLength(15).
    /// These are maximums only, so a 9-character PAN or a shorter GSTIN still passes, and no
    /// pattern checks their characters.
    /// </summary>
    public class VendorTaxModel
    {
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "PAN Number")]
        [StringLength(10)]
        [Required]
        public string PANNo { get; set; }

        /// <summary>
        /// The three image fields have no length limit and are optional.
        /// </summary>
        [Display(Name = "PAN No. Image")]
        public string PANImage { get; set; }

        [Display(Name = "GSTIN")]
        [StringLength(15)]
        [Required]
        public string GSTIN { get; set; }

        [Display(Name = "GSTIN Image")]
        public string GSTINImage { get; set; }

        [Display(Name = "Signature")]
        public string SignatureImage { get; set; }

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
    /// Tax entity. Unlike the bank pair, it keeps Required on PANNo and GSTIN, so a row missing
    /// either fails validation when the context saves.
    /// </summary>
    [Table("Tbl_VendorTaxs")]
    public class VendorTax
    {
        /// <summary>
        /// Each tax row starts with its own GUID string key.
        /// </summary>
        public VendorTax()
        {
            this.Id = Guid.NewGuid().ToString() ?? "";
        }

        [Key]
        public string Id { get; set; }

        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        [Display(Name = "PAN Number")]
        [StringLength(10)]
        [Required]
        public string PANNo { get; set; }

        [Display(Name = "PAN No. Image")]
        public string PANImage { get; set; }

        [Display(Name = "GSTIN")]
        [StringLength(15)]
        [Required]
        public string GSTIN { get; set; }

        [Display(Name = "GSTIN Image")]
        public string GSTINImage { get; set; }

        [Display(Name = "Signature")]
        public string SignatureImage { get; set; }

        /// <summary>
        /// The audit fields mirror the other entities; they default to the minimum DateTime and
        /// must be assigned explicitly on create and update.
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
