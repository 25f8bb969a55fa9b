/*
 * One reply text with its reply_by author and an optional date, linked only through the string
 * tid.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_ticket_reply
    {
        public long id { get; set; }
        public string tid { get; set; }
        public string reply { get; set; }
        public string reply_by { get; set; }
        public Nullable<System.DateTime> date { get; set; }
    }
}
