namespace Vendor_Zenrino
{
    /// <summary>
    /// Customer master row; customer_id is the string code that purchase orders, enquiries and
    /// quotations store as their CustomerId.
    /// </summary>
    public class tbl_customer_master
    {
        public long id { get; set; }
        public string customer_id { get; set; }
        public string name { get; set; }
        public string g_name { get; set; }
        public string customer_name { get; set; }
        public string state { get; set; }
        public string credit_terms { get; set; }
        public string obdavik_Customer { get; set; }
        public string cm_cd { get; set; }
        public string cm_name { get; set; }
        public string cm_bp_code { get; set; }
        public string cm_bill_bp_code { get; set; }
    }
}
