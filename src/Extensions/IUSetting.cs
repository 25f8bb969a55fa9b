using System.Web;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Keys locating the stored last-issued product category number setting.
    /// </summary>
    public static class IUSetting
    {
        public static string SetGrp = "IU";
        public static string SetName = "LastIUNum";
    }
}
