/*
 * Pairs a string Key with an integer TotCount and carries no validation attributes.
 */
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class KeyCountModel
    {
        public string Key { get; set; }

        public int TotCount { get; set; }
    }
}
