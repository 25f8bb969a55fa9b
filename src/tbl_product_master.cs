/*
 * Product row with pid, pcat, name, description, unit, hsn, brand, company, IUP and CPN, all as
 * strings. Unlike tbl_product_master_new, it has no prices or audit fields.
 */
namespace Vendor_Zenrino
{
    public class tbl_product_master
    {
        public long id { get; set; }
        public string pid { get; set; }
        public string pcat { get; set; }
        public string pname { get; set; }
        public string pdesc { get; set; }
        public string unit { get; set; }
        public string hsn { get; set; }
        public string brand { get; set; }
        public string company { get; set; }
        public string IUP { get; set; }
        public string CPN { get; set; }
    }
}
