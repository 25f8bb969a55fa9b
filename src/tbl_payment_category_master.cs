/*
 * Lookup row holding one payment category name under a long id.
 */
namespace Vendor_Zenrino
{
    public class tbl_payment_category_master
    {
        public long id { get; set; }
        public string category { get; set; }
    }
}
