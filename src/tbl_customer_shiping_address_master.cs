/*
 * Shipping address tied by the string customer_id, with region, state, district, city and pincode
 * kept as separate strings, plus a status and audit fields.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_customer_shiping_address_master
    {
        public long id { get; set; }
        public string customer_id { get; set; }
        public string name { get; set; }
        public string g_name { get; set; }
        public string address { get; set; }
        public string region { get; set; }
        public string state { get; set; }
        public string district { get; set; }
        public string city { get; set; }
        /// <summary>
        /// pincode is a string, so leading zeros survive and no numeric range check applies.
        /// </summary>
        public string pincode { get; set; }
        public string created_by { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string updated_by { get; set; }
        public Nullable<System.DateTime> up_date { get; set; }
        public string status { get; set; }
    }
}
