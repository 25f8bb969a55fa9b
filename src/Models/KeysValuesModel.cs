/*
 * Holds one key string paired with one value string, with no validation.
 */
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class KeysValuesModel
    {
        public string Key { get; set; }
        public string Value { get; set; }

    }
    
}
