/*
 * Plain data row in which almost every column is a free string, with qty and enq_id as optional
 * longs and date as an optional timestamp.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_add_inquiry_master
    {
        public long id { get; set; }
        public string customer_id { get; set; }
        public string name { get; set; }
        public string cpn { get; set; }
        public string mpn { get; set; }
        public string pd { get; set; }
        public string iupn { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// qty is a nullable long here, while the inquiry tables further down keep qty as a string,
        /// so values moved between them need conversion.
        /// </summary>
        public Nullable<long> qty { get; set; }
        public string unit { get; set; }
        public string tp { get; set; }
        public string status { get; set; }
        public string created_by { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string assigned_to { get; set; }
        public Nullable<long> enq_id { get; set; }
        public string product_id { get; set; }
        public string mnth { get; set; }
        public string pd_cat { get; set; }
        public string sent_by { get; set; }
        public string pid { get; set; }
        public string modal { get; set; }
        public string status_remarks { get; set; }
        public string CustomerProductSKU { get; set; }
        public string orderTitle { get; set; }
    }
}
