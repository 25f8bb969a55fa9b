using System.Web;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Keys locating the stored last-issued warehouse number setting.
    /// </summary>
    public static class WOSetting
    {
        public static string SetGrp = "WO";
        public static string SetName = "LastWONum";
    }
}
