/*
 * Fills a customer view model with one display row per customer, built from in-memory copies of
 * the customer, company group, state, industry type and user profile tables. Lookup names are
 * resolved by key, a blank string stands in for missing lookups, and rows are sorted for display.
 * Any failure is rethrown with the error message and request context joined into one
 * "@~@"-separated string.
 */
using Vendor_Zenrino.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Vendor_Zenrino.ViewModels;
using Vendor_Zenrino.Extensions;
using System.Drawing;
using Rectangle = iTextSharp.text.Rectangle;
using System.IO.Compression;
using System.Reflection;
using DocumentFormat.OpenXml.Spreadsheet;
namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Sets CustomerModelList on the given model and returns that same instance, so callers can
        /// use either the argument or the return value.
        /// </summary>
        private ViewModels.CustomersViewModel BindCustomersViewModel(ViewModels.CustomersViewModel model)

        {
            try
            {
                // Groups, states and industry types are left joins, so a missing match yields "",
                // but the user join is inner, so a customer whose AssignUser matches no profile is
                // dropped. Ordering uses the raw GroupName key rather than the resolved group
                // name. Each join nests the previous anonymous object one level deeper, which is
                // why the customer is reached through c.c.c.c.c.c.tbl.
                model.CustomerModelList = context.Customers
                    .ToList()
                    .GroupJoin(context.CompanyGroups.ToList(),
                        tbl => tbl.GroupName,
                        grp => grp.Id,
                        (tbl, tblgrp) => new { tbl, tblgrp })
                    .SelectMany(
                        c => c.tblgrp.DefaultIfEmpty(),
                        (c, tbgr) => new { c.tbl, tbgr })
                    .GroupJoin(context.States.ToList(),
                        c => c.tbl.State,
                        sts => sts.Id,
                        (c, tblsts) => new { c, tblsts })
                    .SelectMany(
                        c => c.tblsts.DefaultIfEmpty(),
                        (c, tbst) => new { c, tbst })
                    .GroupJoin(context.IndustryTypes.ToList(),
                        c => c.c.c.tbl.IndType,
                        ind => ind.Id,
                        (c, tblind) => new { c, tblind })
                    .SelectMany(
                        c => c.tblind.DefaultIfEmpty(),
                        (c, tbin) => new { c, tbin })
                    .Join(context.UserProfiles.ToList(),
                        c => c.c.c.c.c.tbl.AssignUser,
                        usr => usr.Id,
                        (c, usr) => new { c, usr })
                    .OrderBy(d => d.c.c.c.c.c.tbl.CompanyName)
                    .ThenBy(d => d.c.c.c.c.c.tbl.GroupName)
                    .Select(c => new Models.CustomerModel
                    {
                        Id = c.c.c.c.c.c.tbl.Id,
                        CustomerId = c.c.c.c.c.c.tbl.CustomerId,
                        CompanyName = c.c.c.c.c.c.tbl.CompanyName,
                        GroupName = c.c.c.c.c.c.tbgr != null ? c.c.c.c.c.c.tbgr.GroupName : "",
                        Region = c.c.c.c.c.c.tbl.Region,
                        State = c.c.c.c.tbst != null ? c.c.c.c.tbst.Name : "",
                        IndType = c.c.tbin != null ? c.c.tbin.IndType : "",
                        IndNature = c.c.c.c.c.c.tbl.IndNature,
                        AssignUser = c.usr.Name,
                        SysCreator = c.c.c.c.c.c.tbl.SysCreator,
                        CreatedOn = c.c.c.c.c.c.tbl.SysCreated.ToString(dpDateFormat),
                        Status = c.c.c.c.c.c.tbl.Status
                    }).ToList();
              
                return model;
            }
            catch (Exception ex)
            {
                // For example, a timeout would become its message, then actionType, actionName,
                // controllerName and this method's name, each separated by "@~@".
                var errordata = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@"
                    + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                // The original exception is kept as the inner exception so its stack trace
                // survives.
                throw new Exception(errordata, ex);
            }
        }
    }
}
