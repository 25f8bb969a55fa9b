/*
 * Record with string ids and description, quantity and unit as text, money prices and povalue, and
 * status, reason, remarks, margin and ponumber fields.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_purchase_details_master
    {
        public long id { get; set; }
        public string cid { get; set; }
        public string name { get; set; }
        public string eid { get; set; }
        public string pid { get; set; }
        public string pd { get; set; }
        public string qty { get; set; }
        public string unit { get; set; }
        [Column(TypeName = "money")]
        public decimal? tp { get; set; }
        [Column(TypeName = "money")]
        public decimal? vp { get; set; }
        [Column(TypeName = "money")]
        public decimal? qp { get; set; }
        [Column(TypeName = "money")]
        public decimal? povalue { get; set; }
        public string poqty { get; set; }
        public string pofile { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }

        public string pcat { get; set; }

        public string reason { get; set; }

        public string status { get; set; }

        /// <summary>
        /// margin is a nullable double here but a nullable long in tbl_inquiry_sourced_master, so a
        /// fractional margin cannot be stored there unchanged.
        /// </summary>
        public double? margin { get; set; }

        public string remarks { get; set; }

        /// <summary>
        /// ponumber is text and separate from poqty and povalue, and nothing here ties the three
        /// together.
        /// </summary>
        public string ponumber { get; set; }
    }
}
