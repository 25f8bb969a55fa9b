using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.Extensions;
using System.Net.Mail;
using System.Net.Sockets;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using Newtonsoft.Json;

using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Claims;
using System.Reflection;
using Vendor_Zenrino.ViewModels;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        //Enquiry
        private EnquiryAssignViewModel BindEnquiryAssignViewModel(EnquiryAssignViewModel model, string enqid, string strdate, string enddate)
        {
            try
            {
                // Both dates start as DateTime.MinValue and are overwritten only when their string
                // has content. The range filter below reads them only when both strings are
                // non-empty.
                DateTime stdt, dt; dt = new DateTime(); stdt = new DateTime();
                if (!string.IsNullOrWhiteSpace(strdate))
                {
                    // ParseExact throws a FormatException when the text does not match
                    // dpDateFormat. The catch below wraps that exception.
                    stdt = DateTime.ParseExact(strdate, dpDateFormat, CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(enddate))
                {
                    // The end date is compared by its Date part below, so a time of day in the
                    // input does not shorten the range.
                    dt = DateTime.ParseExact(enddate, dpDateFormat, CultureInfo.InvariantCulture);
                }

                model.EnquiriesModelList = (from tbl in context.Enquiries.ToList()
                                            join cst in maincontext.tbl_customer_master.ToList()
                                            on tbl.CustomerId equals cst.customer_id

                                            join prdctg in context.ProductCategorys.ToList() on tbl.PrdCtgryId equals prdctg.Id
                                            join brnd in context.ProductBrands.ToList() on tbl.BrandId equals brnd.Id
                                            join unt in context.Uoms.ToList() on tbl.UnitId equals unt.Id
                                            join k in context.SKUs.ToList() on tbl.SKUNo equals k.SKUNo into gj
                                            from tblsku in gj.DefaultIfEmpty()
                                            join pocrt in context.UserProfiles.ToList() on tbl.EnqCreatedBy equals pocrt.Id into gpocrt
                                            from tblpocrt in gpocrt.DefaultIfEmpty()
                                            join tps in context.UserProfiles.ToList() on tbl.EnqAssignTo equals tps.Id into tpstmp
                                            from tblpoasn in tpstmp.DefaultIfEmpty()

                                            where
                                              tbl.EnqId == (enqid == "" ? tbl.EnqId : enqid)
                                            && (strdate != "" && enddate != "" ? tbl.EnquiryDate.Date >= stdt.Date && tbl.EnquiryDate.Date <= dt.Date : tbl.EnquiryDate.Date == tbl.EnquiryDate.Date)
                                            &&(tbl.Status == "I" || tbl.Status == "A")

                                            orderby tbl.SysCreated descending, tbl.EnqPId

                                            select new EnquiriesModel
                                            {
                                                // The category, brand, unit and customer joins are
                                                // inner joins, so an enquiry missing any of those
                                                // rows is dropped without notice. SKU, creator and
                                                // assignee are outer joins and may be null. The
                                                // creator, assignee and SKU are read with ?., so a
                                                // missing row leaves that field null.
                                                Id = tbl.Id,
                                                EnqId = tbl.EnqId,
                                                CustomerName = cst.name,
                                                EnquiryDate = tbl.EnquiryDate.ToString(dpDateFormat),
                                                EndDate = tbl.EndDate.ToString(dpDateFormat),
                                                EnqCreatedBy = tblpocrt?.Name,
                                                
                                                EnqAssignTo = tblpoasn?.Name,
                                                EnqSentBy = tbl.EnqCreatedBy,
                                                EnqPId = tbl.EnqPId,
                                                Product = tbl.ProductId,
                                                ModelNo = tbl.ModelNo,
                                                PrdCtgry = prdctg.Description,
                                                HSNCode = tbl.HSNCode,
                                                Unit = unt.UOM,
                                                Brand = brnd.Name,
                                                Quantity = tbl.Quantity,
                                                Price = tbl.Price,
                                                TotalPrice = (tbl.Quantity * tbl.Price),
                                                SKUNo = tblsku?.SKUNo,
                                                SpcRemark = tbl.SpcRemark,
                                                CstMtrlCode = tbl.CstMtrlCode,
                                                Status = tbl.Status == "I" ? "Pending" : tbl.Status == "A" ? "Assign" : ""
                                            }).ToList();

                // The same model instance that came in is returned, with only EnquiriesModelList
                // replaced.
                return model;
            }
             catch (Exception ex)
            {
                // GetCurrentMethod().Name yields "BindEnquiryAssignViewModel", so the message
                // reads as error text, actionType, actionName, controllerName and method name,
                // separated by "@~@".
                string strRemark = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + System.Reflection.MethodBase.GetCurrentMethod().Name;
                // The original exception is passed as the inner exception, so its type and stack
                // trace stay reachable to the caller.
                throw new Exception(strRemark, ex);
            }
        }
    }
}
