/*
 * Holds an employee login profile as plain properties with validation and display-label
 * attributes. Only EmployeeCode is required, so the other strings may stay null. With no
 * constructor, Id starts null and both DateTime audit fields start at DateTime.MinValue until
 * assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino.Models
{
    public class EmployeeLoginModel
    {
      
        public string Id { get; set; }


        [Display(Name = ("User Id"))]
        public string LId { get; set; }

        [Display(Name = ("Employee Code"))]
        [StringLength(255)]
        [Required]
        public string EmployeeCode { get; set; }

        [Display(Name = ("Employee Name"))]
        [StringLength(255)]
        public string EmployeeName { get; set; }     


        [Display(Name = ("Designation"))]
        [StringLength(255)]
        public string Designation { get; set; }

        /// <summary>
        /// [EmailAddress] treats null as valid, so Email can be left unset; a non-null value is
        /// still checked for address form.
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
