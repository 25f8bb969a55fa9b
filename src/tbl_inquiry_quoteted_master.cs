/*
 * Row carrying money prices, thirteen free-text fields t1 to t13, GST rates and amounts, totals,
 * billing text and vendor details. Every value is stored as given and the class computes nothing,
 * so totals, tax amounts and amountinwords stay consistent only if the code writing the row makes
 * them so.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_quoteted_master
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
        /// t1 to t13 are plain strings with no length or required constraint. t13 sits after
        /// created_by, but EF maps columns by name, so its position has no effect.
        /// </summary>
        public string t1 { get; set; }
        public string t2 { get; set; }
        public string t3 { get; set; }
        public string t4 { get; set; }
        public string t5 { get; set; }
        public string t6 { get; set; }
        public string t7 { get; set; }
        public string t8 { get; set; }
        public string t9 { get; set; }
        public string t10 { get; set; }
        public string t11 { get; set; }
        public string t12 { get; set; }
        /// <summary>
        /// tbl_quotation_details_master also has qno, cid, cname, eid and qtype columns of the same
        /// string types.
        /// </summary>
        public string qno { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }
        public string t13 { get; set; }

        public string pcat { get; set; }

        public double? margin { get; set; }

        public string hsn { get; set; }

        public string brand { get; set; }

        [Column(TypeName = "money")]
        public decimal? discount { get; set; }

        [Column(TypeName = "money")]
        public decimal? totalprice { get; set; }

        [Column(TypeName = "money")]
        public decimal? totalamount { get; set; }

        /// <summary>
        /// The rates cgst, sgst and igst are strings while their amounts are money, so any
        /// computation from a rate requires parsing it first.
        /// </summary>
        public string cgst { get; set; }

        [Column(TypeName = "money")]
        public decimal? cgstamount { get; set; }

        public string sgst { get; set; }

        [Column(TypeName = "money")]
        public decimal? sgstamount { get; set; }

        public string igst { get; set; }

        [Column(TypeName = "money")]
        public decimal? igstamount { get; set; }

        [Column(TypeName = "money")]
        public decimal? totalgst { get; set; }

        [Column(TypeName = "money")]
        public decimal? netamount { get; set; }

        public string amountinwords { get; set; }

        public string customer_billing { get; set; }

        public string consignor_billing { get; set; }

        public string qtype { get; set; }
        public string q_gen_by { get; set; }

        public string modal { get; set; }

        /// <summary>
        /// total_tax, GST and the totl_CGST, totl_SGST and totl_IGST values are separate columns
        /// from cgstamount, sgstamount, igstamount and totalgst. Both sets are stored independently
        /// and can disagree.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? total_tax { get; set; }

        public string GST { get; set; }

        [Column(TypeName = "money")]
        public decimal? totl_CGST { get; set; }

        [Column(TypeName = "money")]
        public decimal? totl_SGST { get; set; }

        [Column(TypeName = "money")]
        public decimal? totl_IGST { get; set; }

        public string vname { get; set; }

        public string moq { get; set; }

        public string remarks { get; set; }
    }
}
