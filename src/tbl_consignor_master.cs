namespace Vendor_Zenrino
{
    /// <summary>
    /// Consignor (buyer) address row; a quotation's BuyerBillingAddress holds its id as text.
    /// </summary>
    public class tbl_consignor_master
    {
        public long id { get; set; }
        public string name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string pincode { get; set; }
        public string telno { get; set; }
        public string gst { get; set; }
        public string pan { get; set; }
    }
}
