namespace Vendor_Zenrino
{
    /// <summary>
    /// Mapped by ZenrinoMainConSetting; no code reads its rows.
    /// </summary>
    public class user_master_customer
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
