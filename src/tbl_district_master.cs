/*
 * Lookup row pairing a state name with a district name.
 */
namespace Vendor_Zenrino
{
    public class tbl_district_master
    {
        public long id { get; set; }
        public string state { get; set; }
        public string district { get; set; }
    }
}
