/*
 * Lookup row pairing a brand name with a long id and a string bid.
 */
namespace Vendor_Zenrino
{
    public class tbl_brand_master
    {
        public long id { get; set; }
        public string brand { get; set; }
        public string bid { get; set; }
    }
}
