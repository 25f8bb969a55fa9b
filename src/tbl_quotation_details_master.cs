/*
 * Row recording a stored file path with its qno and qtype, the cid, cname and eid strings, and
 * creation audit fields.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_quotation_details_master
    {
        public long id { get; set; }
        public string cid { get; set; }
        public string cname { get; set; }
        public string path { get; set; }
        public string qno { get; set; }
        public string created_by { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string eid { get; set; }
        public string qtype { get; set; }
    }
}
