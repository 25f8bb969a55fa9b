/*
 * Entity keyed by id that stores a uid and one string column for each named area, such as
 * Dashboard, Customer, Enquiry, Procurement, Dispatch, Masters and Vendor.
 */
namespace Vendor_Zenrino
{
    public partial class tbl_user_role
    {
        /// <summary>
        /// Besides id, every property in this class is a string.
        /// </summary>
        public long id { get; set; }
        public string uid { get; set; }
        /// <summary>
        /// These columns carry no length limit or validation attribute. Any text or null can be
        /// stored in them, so their meaning rests entirely on the values that callers write and
        /// read.
        /// </summary>
        public string Dashboard { get; set; }
        public string Customer { get; set; }
        public string AddNewCustomer { get; set; }
        public string EditCustomer { get; set; }
        public string Enquiry { get; set; }
        public string AddNewEnquiry { get; set; }
        public string AssignEnquiry { get; set; }
        public string EnquiryStatus { get; set; }
        public string Pending { get; set; }
        public string Sourced { get; set; }
        public string Quotation { get; set; }
        public string Quoted { get; set; }
        public string PurchasedOrderReceived { get; set; }
        public string PurchasedOrderLost { get; set; }
        public string Procurement { get; set; }
        public string ToProcurement { get; set; }
        public string MaterialReceived { get; set; }
        public string Dispatch { get; set; }
        public string Dispatched { get; set; }
        public string Delivered { get; set; }
        public string Document { get; set; }
        public string DownloadQuotation { get; set; }
        public string Masters { get; set; }
        public string CreateUserAccount { get; set; }
        public string CreateUserRole { get; set; }
        public string CreateDistrict { get; set; }
        public string Vendor { get; set; }
        public string AddNewVendor { get; set; }
        public string EditVendor { get; set; }
    }
}
