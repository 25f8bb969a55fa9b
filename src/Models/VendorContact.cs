/*
 * Maps one row of Tbl_VendorContacts, keyed by a GUID string set in the constructor and tied to a
 * required VendorCode. It holds three parallel address blocks, prefixed Pick, Bil and Ret. Each
 * block has two address lines, two contact fields, an email, a landmark, a city, state, country
 * and pincode. Every block field is optional and only length-limited, and the Sys fields keep
 * creation and change stamps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace Vendor_Zenrino.Models
{
    [Table("Tbl_VendorContacts")]
    public class VendorContact
    {
        public VendorContact()
        {
            Id = Guid.NewGuid().ToString()??"";
        }
        [Key]
        public string Id { get; set; }

        /// <summary>
        /// The only field marked Required, so an instance with every address field null still
        /// passes validation.
        /// </summary>
        [Display(Name = "Vendor Code")]
        [StringLength(255)]
        [Required]
        public string VendorCode { get; set; }

        /// <summary>
        /// Address lines allow up to 4000 characters, far more than the 255 used for city, state
        /// and country.
        /// </summary>
        [Display(Name = "Pick Address Line 1")]
        [StringLength(4000)]
        public string PickAddrLin1 { get; set; }

        [Display(Name = "Pick Address Line 2")]
        [StringLength(4000)]
        public string PickAddrLin2 { get; set; }

        /// <summary>
        /// Contact fields are capped at 15 characters, so a 16-character entry fails StringLength
        /// validation.
        /// </summary>
        [Display(Name = "Pick Contact 1")]
        [StringLength(15)]
        public string PickContact1 { get; set; }

        [Display(Name = "Pick Contact 2")]
        [StringLength(15)]
        public string PickContact2 { get; set; }

        [Display(Name = "Pick Email")]
        [StringLength(255)]
        public string PickEmail { get; set; }

        /// <summary>
        /// Landmark shares the 4000-character limit of the address lines.
        /// </summary>
        [Display(Name = "Pick Landmark")]
        [StringLength(4000)]
        public string PickLandmark { get; set; }

        [Display(Name = "Pick City")]
        [StringLength(255)]
        public string PickCity { get; set; }

        [Display(Name = "Pick State")]
        [StringLength(255)]
        public string PickState { get; set; }

        [Display(Name = "Pick Country")]
        [StringLength(255)]
        public string PickCountry { get; set; }

        /// <summary>
        /// Pincode is text of at most 10 characters, so leading zeros are kept as typed.
        /// </summary>
        [Display(Name = "Pick Pincode")]
        [StringLength(10)]
        public string PickPincode { get; set; }


        /// <summary>
        /// The Bil block repeats the Pick block's fields and limits one for one; changing a limit
        /// in one block leaves the others unchanged.
        /// </summary>
        [Display(Name = "Bill Address Line 1")]
        [StringLength(4000)]
        public string BilAddrLin1 { get; set; }

        [Display(Name = "Bill Address Line 2")]
        [StringLength(4000)]
        public string BilAddrLin2 { get; set; }

        [Display(Name = "Bill Contact 1")]
        [StringLength(15)]
        public string BilContact1 { get; set; }

        [Display(Name = "Bill Contact 2")]
        [StringLength(15)]
        public string BilContact2 { get; set; }

        [Display(Name = "Bill Email")]
        [StringLength(255)]
        public string BilEmail { get; set; }

        [Display(Name = "Bill Landmark")]
        [StringLength(4000)]
        public string BilLandmark { get; set; }

        [Display(Name = "Bill City")]
        [StringLength(255)]
        public string BilCity { get; set; }

        [Display(Name = "Bill State")]
        [StringLength(255)]
        public string BilState { get; set; }

        [Display(Name = "Bill Country")]
        [StringLength(255)]
        public string BilCountry { get; set; }

        [Display(Name = "Bill Pincode")]
        [StringLength(10)]
        public string BilPincode { get; set; }

        /// <summary>
        /// The Ret block follows the same pattern and limits as the Pick and Bil blocks.
        /// </summary>
        [Display(Name = "Ret Address Line 1")]
        [StringLength(4000)]
        public string RetAddrLin1 { get; set; }

        [Display(Name = "Ret Address Line 2")]
        [StringLength(4000)]
        public string RetAddrLin2 { get; set; }

        [Display(Name = "Ret Contact 1")]
        [StringLength(15)]
        public string RetContact1 { get; set; }

        [Display(Name = "Ret Contact 2")]
        [StringLength(15)]
        public string RetContact2 { get; set; }

        [Display(Name = "Ret Email")]
        [StringLength(255)]
        public string RetEmail { get; set; }

        [Display(Name = "Ret Landmark")]
        [StringLength(4000)]
        public string RetLandmark { get; set; }

        [Display(Name = "Ret City")]
        [StringLength(255)]
        public string RetCity { get; set; }

        [Display(Name = "Ret State")]
        [StringLength(255)]
        public string RetState { get; set; }

        [Display(Name = "Ret Country")]
        [StringLength(255)]
        public string RetCountry { get; set; }

        [Display(Name = "Ret Pincode")]
        [StringLength(10)]
        public string RetPincode { get; set; }

        /// <summary>
        /// Holds DateTime.MinValue until a caller assigns it; the DefaultValue attribute does not
        /// set it.
        /// </summary>
        [Display(Name = "Created On")]
        [DefaultValue(typeof(DateTime))]
        public DateTime SysCreated { get; set; }

        /// <summary>
        /// SysCreator and SysModifier are free text of up to 255 characters; nothing here fills
        /// them in.
        /// </summary>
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
