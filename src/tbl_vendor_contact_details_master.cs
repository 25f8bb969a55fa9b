/*
 * Entity for a contact person record. It holds name fields, email, mobile number, department and
 * designation, along with created and updated audit fields. Both date columns are nullable, and
 * nothing here validates length or format.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Vendor_Zenrino
{
    public partial class tbl_vendor_contact_details_master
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
        public System.DateTime? date { get; set; }
        public string updated_by { get; set; }
        public Nullable<System.DateTime> up_date { get; set; }
        public string designation { get; set; }
    }
}
