/*
 * Builds the next purchase-order number for the current month and serves the approval page to
 * permitted users. The number comes from the most recently created POGenerate record this month.
 * The page action fills its view model with empty filters and the caller's profiles, or redirects
 * when access is refused.
 */
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Dynamic;
using Vendor_Zenrino.ViewModels;
using System.Data;
using System.Drawing.Imaging;
using System.IO.Compression;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        #region POApprove
        private string GetVPONo()
        {
            string _result = "";
            DateTime invDate = DateTime.Now;

            // Only rows created in the current calendar month and year are considered, so the
            // counter restarts at 0001 each month.
            POGenerate last = context.POGenerates.Where(d => d.SysCreated.Month == invDate.Month && d.SysCreated.Year == invDate.Year).OrderByDescending(d => d.SysCreated).FirstOrDefault();
            if (last != null)
            {
                // The last four characters hold the counter: a number ending in 0012 gives 12 + 1
                // = 13, padded to 0013; past 9999 it grows to five digits.
                _result = last.VPONumber.Substring(last.VPONumber.Length - 4);
                _result = (Convert.ToInt32(_result) + 1).ToString() + "";
                char padChar = '0';
                _result = _result.PadLeft(4, padChar);
            }
            else
            {
                _result = "0001";
            }
            string yy = invDate.ToString("yy");
            string mm = invDate.ToString("MM");
            string invNo = "VPO-" + yy + mm + _result;
            return invNo;
        }

        public ActionResult POApprove()
        {
            try
            {
                SetDefaultInfo();
                if (GetPageAccess("POApprove", cUserId))
                {
                    POApproveViewModel model = new POApproveViewModel();

                    {
                        // Empty strings mean the page opens with no filter applied.
                        model = BindPOApproveViewModel(model, "", "", "");
                        model.UserProfileModels = GetUserProfileModels(cUserId);
                    }
                    return View("POApprove", model);
                }
                return RedirectToAction("AccessDenied", "Admin");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
