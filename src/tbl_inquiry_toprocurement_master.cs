/*
 * Row combining quotation-style columns (tp, vp, qp, t-fields, qno) with a vendor price, name and
 * location, the CGST, SGST and IGST text with their money values, and an item total.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_toprocurement_master
    {
        public long id { get; set; }
        public string cid { get; set; }
        public string cname { get; set; }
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
        /// <summary>
        /// Only t1 to t7 and t11 to t13 exist here, so a mapping from tbl_inquiry_quoteted_master
        /// has no target for its t8, t9 and t10.
        /// </summary>
        public string t1 { get; set; }
        public string t2 { get; set; }
        public string t3 { get; set; }
        public string t4 { get; set; }
        public string t5 { get; set; }
        public string t6 { get; set; }
        public string t7 { get; set; }
        public string t11 { get; set; }
        public string t12 { get; set; }
        public string qno { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }
        public string t13 { get; set; }

        public string pcat { get; set; }

        /// <summary>
        /// With no Column attribute, EF maps this property to a column of the same name, so
        /// renaming vendr_price changes the column it expects.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? vendr_price { get; set; }

        public string vendor_name { get; set; }

        public string vlocation { get; set; }

        /// <summary>
        /// CGST, SGST and IGST are text while the Value columns are money. ItemTotal is stored as
        /// given, and nothing here recomputes it from them.
        /// </summary>
        public string CGST { get; set; }

        public string SGST { get; set; }

        public string IGST { get; set; }

        [Column(TypeName = "money")]
        public decimal? CGSTValue { get; set; }

        [Column(TypeName = "money")]
        public decimal? SGSTValue { get; set; }

        [Column(TypeName = "money")]
        public decimal? IGSTValue { get; set; }

        [Column(TypeName = "money")]
        public decimal? ItemTotal { get; set; }
    }
}
