namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Page names checked by GetPageAccess; Convert.ToString of a value gives the page name
    /// without spaces, which is also the action's view name.
    /// </summary>
    public enum PageAccess
    {
        VendorInfo
    }
}
