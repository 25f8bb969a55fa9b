/*
 * Client record holding company name, address, contact and web fields as strings, plus audit
 * columns for who created, was assigned and updated it.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_client_details_master
    {
        public long id { get; set; }
        public string client_id { get; set; }
        public string client_name { get; set; }
        public string com_name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string pincode { get; set; }
        public string country { get; set; }
        public string contact_person { get; set; }
        public string mob_no { get; set; }
        public string tel_no { get; set; }
        public string email_id { get; set; }
        public string alt_email_id { get; set; }
        public string website { get; set; }
        public string created_by { get; set; }
        public string assigned_to { get; set; }
        public string updated_by { get; set; }
        /// <summary>
        /// Both timestamps are nullable and nothing here sets them, so whoever writes the row must
        /// fill them in.
        /// </summary>
        public Nullable<System.DateTime> date { get; set; }
        public Nullable<System.DateTime> up_date { get; set; }
    }
}
