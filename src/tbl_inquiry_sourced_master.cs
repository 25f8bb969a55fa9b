/*
 * Record with ids, description, quantity and unit, a tp price, and a vendor name and location with
 * bprice and the excise, vat, cst and vfile strings. It also holds l1, l2 and l3 price and remarks
 * columns, with name and location columns for l2 and l3.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_inquiry_sourced_master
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
        public string vname { get; set; }
        public string location { get; set; }
        [Column(TypeName = "money")]
        public decimal? bprice { get; set; }
        public string excise { get; set; }
        public string vat { get; set; }
        public string cst { get; set; }
        public string vfile { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }

        public string pcat { get; set; }

        /// <summary>
        /// margin is a nullable long, so only whole numbers fit, whereas the purchase and quoted
        /// tables use double? for margin.
        /// </summary>
        public long? margin { get; set; }

        [Column(TypeName = "money")]
        public decimal? l1price { get; set; }

        [Column(TypeName = "money")]
        public decimal? l2price { get; set; }

        public string l2name { get; set; }

        public string l2location { get; set; }

        [Column(TypeName = "money")]
        public decimal? l3price { get; set; }

        public string l3name { get; set; }

        public string l3location { get; set; }

        public string l1remarks { get; set; }

        public string l2remarks { get; set; }

        public string l3remarks { get; set; }
    }
}
