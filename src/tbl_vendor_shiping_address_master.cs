namespace Vendor_Zenrino
{
    /// <summary>
    /// Mapped by ZenrinoMainConSetting; no code reads its rows.
    /// </summary>
    public class tbl_vendor_shiping_address_master
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
