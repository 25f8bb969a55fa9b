/*
 * Row linking a tid value to one stored file path, with nothing preventing several rows for the
 * same tid.
 */
namespace Vendor_Zenrino
{
    public class tbl_ticket_attached_files
    {
        public long id { get; set; }
        public string tid { get; set; }
        public string path { get; set; }
    }
}
