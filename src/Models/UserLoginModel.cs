/*
 * Holds a user login profile with the same shape as EmployeeLoginModel, with UserCode and UserName
 * in place of the employee fields; UserCode is the one required property. Id has no initializer,
 * so it stays null until set, and SysCreated and SysModified default to DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class UserLoginModel
    {
      
        public string Id { get; set; }


        [Display(Name = ("User Id"))]
        public string LId { get; set; }

        [Display(Name = ("User Code"))]
        [StringLength(255)]
        [Required]
        public string UserCode { get; set; }

        [Display(Name = ("User Name"))]
        [StringLength(255)]
        public string UserName { get; set; }     


        [Display(Name = ("Designation"))]
        [StringLength(255)]
        public string Designation { get; set; }

        /// <summary>
        /// [EmailAddress] accepts null, so Email is optional here too.
        /// </summary>
        [Display(Name = ("UserId / Email"))]
        [EmailAddress]
        public string Email { get; set; }

        [Display(Name = ("Created On"))]
        public DateTime SysCreated { get; set; }

        [Display(Name = ("Created By"))]
        [StringLength(255)]
        public string SysCreator { get; set; }

        [Display(Name = ("Modified On"))]
        public DateTime SysModified { get; set; }

        [Display(Name = ("Modified By"))]
        [StringLength(255)]
        public string SysModifier { get; set; }
    }
}
