/*
 * Lookup row holding one reason text under a long id.
 */
namespace Vendor_Zenrino
{
    public class tbl_reason_master
    {
        public long id { get; set; }
        public string reason { get; set; }
    }
}
