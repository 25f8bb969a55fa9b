/*
 * Record with string ids, description, quantity and unit, three money prices tp, vp and qp, and
 * the text fields tname, lrno, gr_no and fileattach, plus remarks, status and courier charges.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_dispatched_details_master
    {
        public long id { get; set; }
        public string cid { get; set; }
        public string name { get; set; }
        public string eid { get; set; }
        public string pid { get; set; }
        public string pd { get; set; }
        /// <summary>
        /// qty is a string while the prices are money, so any arithmetic on quantity needs parsing
        /// first and can fail on non-numeric text.
        /// </summary>
        public string qty { get; set; }
        public string unit { get; set; }
        [Column(TypeName = "money")]
        public decimal? tp { get; set; }
        [Column(TypeName = "money")]
        public decimal? vp { get; set; }
        [Column(TypeName = "money")]
        public decimal? qp { get; set; }
        public string tname { get; set; }
        public string lrno { get; set; }
        public string fileattach { get; set; }
        public string remarks { get; set; }
        public string leadtime { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }

        public string pcat { get; set; }

        public string status { get; set; }

        public string gr_no { get; set; }

        /// <summary>
        /// courier_charges is an optional money value stored apart from tp, vp and qp, and nothing
        /// here adds it into them.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? courier_charges { get; set; }
    }
}
