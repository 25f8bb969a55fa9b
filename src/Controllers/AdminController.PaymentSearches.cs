/*
 * Four admin search actions for the payment workflow normalise the posted search text and optional
 * dates, then pass them to a matching Bind...ViewModel helper that fills the model before the
 * named view is rendered. Each calls SetDefaultInfo first, and three of them then attach user
 * profile data for cUserId after binding. Blank or whitespace filters reach the helpers as empty
 * strings, never null.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.Entity;
using Newtonsoft.Json;

namespace Vendor_Zenrino.Controllers
{
	[Extensions.EncryptedActionParameter]
	public partial class AdminController : Controller
	{
		#region PR (Payment Request)
		/// <summary>
		/// There is no HttpPost attribute here, so this action answers any verb; Bind limits model
		/// binding to Search, StartDate and EndDate.
		/// </summary>
		public async Task<ActionResult> RequestPayment([Bind(Include = "Search, StartDate, EndDate")] RequestPaymentViewModel model)
		{
			try
			{
				SetDefaultInfo();
				string pOId = "", strdate = "", enddate = "";
				// Trimming happens before the check and again for the stored value, so "  ABC "
				// becomes "ABC" while "   " leaves pOId as "".
				if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
				{
					pOId = (model.Search ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
				{
					strdate = (model.StartDate ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
				{
					enddate = (model.EndDate ?? "").Trim();
				}
				// The helper's returned model replaces the incoming one, so the profile data is
				// set on the returned instance.
				model = BindRequestPaymentViewModel(model, pOId, strdate, enddate);
				model.UserProfileModels = GetUserProfileModels(cUserId);
				return View("RequestPayment", model);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion PR (Payment Request)

		#region PRApproval
		[HttpPost]
		public async Task<ActionResult> PRApproval(PRApprovalViewModel model)
		{
			try
			{
				SetDefaultInfo();
				string pOId = "", strdate = "", enddate = "";
				if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
				{
					pOId = (model.Search ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
				{
					strdate = (model.StartDate ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
				{
					enddate = (model.EndDate ?? "").Trim();
				}
				// The same trimming rules as RequestPayment apply before binding.
				model = BindPRApprovalViewModel(model, pOId, strdate, enddate);
				model.UserProfileModels = GetUserProfileModels(cUserId);
				return View("PRApproval", model);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion PRApproval

		#region Payment Processing
		[HttpPost]
		public async Task<ActionResult> PaymentProcessing(PaymentProcessingViewModel model)
		{
			try
			{
				SetDefaultInfo();
				string pOId = "", strdate = "", enddate = "";
				if (!string.IsNullOrWhiteSpace((model.Search ?? "").Trim()))
				{
					pOId = (model.Search ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.StartDate ?? "").Trim()))
				{
					strdate = (model.StartDate ?? "").Trim();
				}
				if (!string.IsNullOrWhiteSpace((model.EndDate ?? "").Trim()))
				{
					enddate = (model.EndDate ?? "").Trim();
				}
				// The same trimming rules apply before binding.
				model = BindPaymentProcessingViewModel(model, pOId, strdate, enddate);
				model.UserProfileModels = GetUserProfileModels(cUserId);
				return View("PaymentProcessing", model);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion Payment Processing

		#region PaymentDetails
		[HttpPost]
		public async Task<ActionResult> PaymentDetails(POPaymentViewModel model)
		{
			try
			{
				SetDefaultInfo();
				string sdate = "";
				// POPaymentModels must be present in the post because it is read without a null
				// check; only its submit date is passed on.
				if (!string.IsNullOrWhiteSpace((model.POPaymentModels.SubmitDate ?? "").Trim()))
				{
					sdate = (model.POPaymentModels.SubmitDate ?? "").Trim();
				}
				// Unlike the other three actions, no user profile data is attached here.
				model = BindPaymentDetailsViewModel(model, sdate);
				return View("PaymentDetails", model);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion PaymentDetails
	}
}
