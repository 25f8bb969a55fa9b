/*
 * Lookup row holding one payment terms text under a long id.
 */
namespace Vendor_Zenrino
{
    public class tbl_payment_terms_master
    {
        public long id { get; set; }
        public string terms { get; set; }
    }
}
