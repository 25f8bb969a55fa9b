namespace Vendor_Zenrino
{
    /// <summary>
    /// Billing address for a customer, found by the customer's string customer_id.
    /// </summary>
    public class tbl_customer_billing_address_master
    {
        public long id { get; set; }
        public string customer_id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string pincode { get; set; }
        public string pan { get; set; }
    }
}
