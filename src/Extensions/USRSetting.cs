using System.Web;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Keys locating the stored last-issued user profile number setting.
    /// </summary>
    public static class USRSetting
    {
        public static string SetGrp = "USR";
        public static string SetName = "LastUSRNum";
    }
}
