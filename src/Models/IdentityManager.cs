/*
 * Declares an empty public class with no members or behavior.
 */
using System.Data.Entity;
using System.Web;

namespace Vendor_Zenrino.Models
{
    public class IdentityManager
    {
    }
}
