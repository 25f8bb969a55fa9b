/*
 * Lookup row pairing a category name with a long id and a string cat_id.
 */
namespace Vendor_Zenrino
{
    public class tbl_product_category_master
    {
        public long id { get; set; }
        public string category { get; set; }
        public string cat_id { get; set; }
    }
}
