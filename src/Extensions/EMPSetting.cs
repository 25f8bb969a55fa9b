/*
 * Holds a setting group and name as shared static strings.
 */
using System.Web;

namespace Vendor_Zenrino.Extensions
{
    public static class EMPSetting
    {
        /// <summary>
        /// Not readonly, so any assignment changes it for every caller.
        /// </summary>
        public static string SetGrp = "EMP";
        public static string SetName = "LastEMPNum";
    }
}
