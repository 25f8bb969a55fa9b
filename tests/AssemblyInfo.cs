// The site numbers purchase orders, VPOs, payment requests and invoice requests after the last one it
// finds (GetPOId, GetVPONo, GetPaymentRequestNo, GetRequestInvoiceId), so test classes creating them at
// the same time get the same numbers. The test classes therefore run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
