/*
 * Row pairing two string ids, aid and uid, under a long id.
 */
namespace Vendor_Zenrino
{
    public class tbl_team
    {
        public long id { get; set; }
        public string aid { get; set; }
        public string uid { get; set; }
    }
}
