using System.Web;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Keys locating the stored last-issued vendor number setting.
    /// </summary>
    public static class VendorSetting
    {
        public static string SetGrp = "VEN";
        public static string SetName = "LastVENNum";
    }
}
