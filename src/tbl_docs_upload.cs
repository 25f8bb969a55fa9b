/*
 * Row linking a pid value to a stored file path and a type.
 */
namespace Vendor_Zenrino
{
    public class tbl_docs_upload
    {
        public long id { get; set; }
        public string pid { get; set; }
        public string path { get; set; }
        public string type { get; set; }
    }
}
