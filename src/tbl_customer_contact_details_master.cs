/*
 * Contact person linked only by the string customer_id, with email, mobile, department,
 * designation and creation and update audit fields.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_customer_contact_details_master
    {
        public long id { get; set; }
        public string customer_id { get; set; }
        public string name { get; set; }
        public string g_name { get; set; }
        public string f_name { get; set; }
        public string email { get; set; }
        public string mob { get; set; }
        public string dept { get; set; }
        public string created_by { get; set; }
        /// <summary>
        /// Timestamps are optional, and nothing in this class sets them.
        /// </summary>
        public Nullable<System.DateTime> date { get; set; }
        public string updated_by { get; set; }
        public Nullable<System.DateTime> up_date { get; set; }
        public string designation { get; set; }
    }
}
