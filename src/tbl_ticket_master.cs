/*
 * Ticket row whose tid, dept, priority, subject, message, created_by, to_user and status are all
 * free text with no constraints, while date is optional.
 */
namespace Vendor_Zenrino
{
    using System;

    public class tbl_ticket_master
    {
        public long id { get; set; }
        public string tid { get; set; }
        public string dept { get; set; }
        public string priority { get; set; }
        public string subject { get; set; }
        public string message { get; set; }
        public Nullable<System.DateTime> date { get; set; }
        public string created_by { get; set; }
        public string to_user { get; set; }
        public string status { get; set; }
    }
}
