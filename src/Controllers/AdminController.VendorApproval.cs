/*
 * Builds the list of vendors still awaiting approval for the admin view. Vendor, category and
 * brand rows are pulled into memory, and categories and brands are collapsed into one
 * comma-separated Id string per vendor code. Each vendor is then left-joined to those strings and
 * to the creator's profile name.
 */
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        public ActionResult VendorApproval()
        {
            var tblvendor = db.tblVendorInfo.AsEnumerable();
            // Grouping happens in memory after AsEnumerable, so every category row is loaded; a
            // vendor with category rows of Id 3 and 7 ends up with "3,7".
            var tblvendorctgs = db.tblVendorCategories.AsEnumerable().GroupBy(brn => new { brn.VendorCode });
            var tblctgs = tblvendorctgs.Select(k => new { k.Key.VendorCode, Categories = string.Join(",", k.Select(d => d.Id)) });

            var tblvendorbrns = db.tblVendorBrands.AsEnumerable().GroupBy(brn => new { brn.VendorCode });
            var tblbrns = tblvendorbrns.Select(k => new { k.Key.VendorCode, Brands = string.Join(",", k.Select(d => d.Id)) });

            // Each join uses DefaultIfEmpty, so vendors with no categories, brands or matching
            // profile are kept, and the missing values become empty strings below.
            var tblnu = from tbl in tblvendor
                        join tblvendorctgs1 in tblctgs
                            on tbl.VendorCode equals tblvendorctgs1.VendorCode into tblvendorctgs2
                        from tbct in tblvendorctgs2.DefaultIfEmpty()
                        join tblvendorbrn1 in tblbrns on tbl.VendorCode equals tblvendorbrn1.VendorCode into tblvendorbrns2
                        from tbbn in tblvendorbrns2.DefaultIfEmpty()
                        join tblup in db.tblProfile
                        on tbl.SysCreator equals tblup.UserId into tbluprf
                        from tbup in tbluprf.DefaultIfEmpty()
                        where tbl.Approved == false
                        orderby tbl.SysCreated
                        select new VendorInfoModel
                        {
                            Id = tbl.Id,
                            VendorCode = tbl.VendorCode,
                            CompanyName = tbl.CompanyName,
                            ContactPerson = tbl.ContactPerson,
                            Contact1 = tbl.Contact1,
                            Contact2 = tbl.Contact2,
                            Email = tbl.Email,
                            WebsiteURL = tbl.WebsiteURL,
                            Category = tbct != null ? tbct.Categories : "",
                            Brand = tbbn != null ? tbbn.Brands : "",
                            City = tbl.City,
                            State = tbl.State,
                            Country = tbl.Country,
                            SysCreator = tbup != null ? tbup.Name : "",
                        };
            // ToList runs the whole query here; the result is ordered oldest creation first and
            // holds only rows whose Approved is false.
            return View(tblnu.ToList());
        }
    }
}
