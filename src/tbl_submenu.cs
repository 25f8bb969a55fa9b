/*
 * Lookup row holding one submenu name under a long id.
 */
namespace Vendor_Zenrino
{
    public class tbl_submenu
    {
        public long id { get; set; }
        public string submenu { get; set; }
    }
}
