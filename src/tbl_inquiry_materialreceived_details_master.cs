/*
 * Record with the same id, quantity and price columns as the dispatch table, plus povalue, poqty,
 * pofile, pr_qty, bal_qty and a money rate.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_materialreceived_details_master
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

        public string gr_no { get; set; }

        /// <summary>
        /// pr_qty and bal_qty are nullable doubles while qty and poqty are strings, so comparing or
        /// subtracting them means parsing the strings first. Nothing in the class keeps bal_qty
        /// consistent with the other quantities.
        /// </summary>
        public double? pr_qty { get; set; }

        public double? bal_qty { get; set; }

        [Column(TypeName = "money")]
        public decimal? rate { get; set; }
    }
}
