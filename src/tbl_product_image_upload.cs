/*
 * Row linking eid and pid values to one stored image path.
 */
namespace Vendor_Zenrino
{
    public class tbl_product_image_upload
    {
        public long id { get; set; }
        public string eid { get; set; }
        public string pid { get; set; }
        public string path { get; set; }
    }
}
