/*
 * Product row carrying category and brand as both an id and a name, descriptive text, the model,
 * IUP, CPN, Cdesc and cname strings, two optional money prices, creation audit fields and pno.
 */
namespace Vendor_Zenrino
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class tbl_product_master_new
    {
        public long id { get; set; }
        public string cat_id { get; set; }
        public string category { get; set; }
        public string bid { get; set; }
        public string brand { get; set; }
        public string pname { get; set; }
        public string pdesc { get; set; }
        public string hsn { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// fix_price and cfix_price map to SQL Server money, and because they are nullable a
        /// product can be saved with no price at all.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> fix_price { get; set; }
        public string model { get; set; }
        public string IUP { get; set; }
        public string CPN { get; set; }
        public string Cdesc { get; set; }
        public string cname { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> cfix_price { get; set; }
        public string created_by { get; set; }
        public Nullable<System.DateTime> date { get; set; }

        public string pno { get; set; }
    }
}
