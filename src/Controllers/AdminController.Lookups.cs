/*
 * Builds the key/value lists that the admin screens use for dropdowns, and hands out sequential
 * document codes. Each private lookup projects one entity set into KeysValuesModel pairs,
 * filtering or sorting some of them. Two public JSON actions serve the cascading lists: states for
 * a region, then districts for a state. GetSettingValue reads a Settings row by group and name and
 * returns its value advanced by Increment; when no row exists it first has SetSettingValue create
 * one from a per-group seed. Failures in the lookups and settings helpers are rethrown with the
 * action context appended to the message, and the original kept as the inner exception.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Vendor_Zenrino.Extensions;
using Vendor_Zenrino.Models;
using Vendor_Zenrino.ViewModels;
using Microsoft.CSharp.RuntimeBinder;

namespace Vendor_Zenrino.Controllers
{
    public partial class AdminController : Controller
    {
        /// <summary>
        /// Customer pairs come from maincontext rather than context, keyed by customer_id and
        /// labelled by name, leaving out rows whose g_name equals an empty string.
        /// </summary>
        private List<KeysValuesModel> GetCustomers()
        {
            try
            {
                List<KeysValuesModel> lstFnYear = new List<KeysValuesModel>();
                // Distinct runs on the projected pair, so it only drops rows whose id and name
                // both match.
                lstFnYear = maincontext.tbl_customer_master.Where(tbl => tbl.g_name != "").OrderBy(tbl=>tbl.name).Select(tbl => new KeysValuesModel { Key = tbl.customer_id, Value = tbl.name }).Distinct().ToList();
                return lstFnYear;
            }
            catch (Exception ex)
            {
                // The message joins the original text, actionType, actionName, controllerName and
                // this method's name with "@~@", so whatever reads it can split it back into those
                // five parts. The same pattern repeats in each helper below.
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetCountryList()
        {
            try
            {
                List<KeysValuesModel> lstFnYear = new List<KeysValuesModel>();
                // Countries are paired as Id to Name, with no filter or sort.
                lstFnYear = context.Countries.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).Distinct().ToList();
                return lstFnYear;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetGroupNameList()
        {
            try
            {
                List<KeysValuesModel> lstFnYear = new List<KeysValuesModel>();
                // Company groups are labelled by GroupName rather than a Name column.
                lstFnYear = context.CompanyGroups.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.GroupName }).Distinct().ToList();
                return lstFnYear;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetIndustryType()
        {
            try
            {
                List<KeysValuesModel> lstIdType = new List<KeysValuesModel>();
                // Industry types use the IndType column as the label.
                lstIdType = context.IndustryTypes.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.IndType }).Distinct().ToList();
                return lstIdType;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Returns states whose Region equals rgnid, for GET requests too. The JSON items carry Id
        /// and Value, not Key and Value, so client script must read Id.
        /// </summary>
        public JsonResult GetJsonState(string rgnid)
        {
            // No try/catch here, so a query failure reaches the caller unwrapped.
            var vFnState = context.States.Where(tbl => tbl.Region == rgnid).Select(tbl => new { Id = tbl.Id, Value = tbl.Name }).Distinct().ToList();
            return Json(vFnState, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Second step of the cascade: lists the districts whose StateId equals stsid, in the same
        /// Id/Value shape as GetJsonState.
        /// </summary>
        public JsonResult GetJsonDistrict(string stsid)
        {
            var vFnCat = context.Districts.Where(tbl => tbl.StateId == stsid).Select(tbl => new { Id = tbl.Id, Value = tbl.Name }).Distinct().ToList();
            return Json(vFnCat, JsonRequestBehavior.AllowGet);
        }

        private List<KeysValuesModel> GetStateListAll()
        {
            try
            {
                List<KeysValuesModel> lstFnState = new List<KeysValuesModel>();
                // Unlike GetStateList, this includes states from every region.
                lstFnState = context.States.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).Distinct().ToList();
                return lstFnState;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetStateList()
        {
            try
            {
                List<KeysValuesModel> lstFnState = new List<KeysValuesModel>();
                // Both sides are lower-cased, so a Region of "NORTH" or "north" still matches;
                // states in other regions are excluded.
                lstFnState = context.States.Where(tbl => tbl.Region.ToLower() == "North".ToLower()).Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).Distinct().ToList();
                return lstFnState;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetDistrictList()
        {
            try
            {
                List<KeysValuesModel> lstFnCategory = new List<KeysValuesModel>();
                // Lists every district, regardless of state.
                lstFnCategory = context.Districts.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).Distinct().ToList();
                return lstFnCategory;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetProductCategories()
        {
            try
            {
                List<KeysValuesModel> lstFnCategory = new List<KeysValuesModel>();
                // Categories are labelled by their Description column.
                lstFnCategory = context.ProductCategorys.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Description }).Distinct().ToList();
                return lstFnCategory;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetBrands()
        {
            try
            {
                List<KeysValuesModel> lstFnBrands = new List<KeysValuesModel>();
                lstFnBrands = context.ProductBrands.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).Distinct().ToList();
                return lstFnBrands;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetSKU()
        {
            try
            {
                List<KeysValuesModel> lstFnSKU = new List<KeysValuesModel>();
                // SKUs are labelled by SKUNo, so the dropdown shows the code rather than a name.
                lstFnSKU = context.SKUs.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.SKUNo }).Distinct().ToList();
                return lstFnSKU;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetUnit()
        {
            try
            {
                List<KeysValuesModel> lstFnUnit = new List<KeysValuesModel>();
                // Units are labelled by the UOM column.
                lstFnUnit = context.Uoms.Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.UOM }).Distinct().ToList();
                return lstFnUnit;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetUser()
        {
            try
            {
                List<KeysValuesModel> lstFnUser = new List<KeysValuesModel>();
                // Drops profiles whose Designation is exactly "Super User" and sorts by name.
                // There is no Distinct here, so two users with the same name both appear.
                lstFnUser = context.UserProfiles.Where(tbl => tbl.Designation != "Super User").Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).OrderBy(d => d.Value).ToList();
                return lstFnUser;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetAdministratorUser()
        {
            try
            {
                List<KeysValuesModel> lstFnUser = new List<KeysValuesModel>();
                // Keeps only profiles whose EmpType is exactly "Administrator", sorted by name.
                lstFnUser = context.UserProfiles.Where(tbl => tbl.EmpType == "Administrator").Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.Name }).OrderBy(d => d.Value).ToList();
                return lstFnUser;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        private List<KeysValuesModel> GetWarehouses()
        {
            try
            {
                List<KeysValuesModel> lstWarehouses = new List<KeysValuesModel>();
                // Only warehouses with Status "1" are listed, labelled as code and name joined by
                // a hyphen: code "W01" and name "Main" give "W01-Main".
                lstWarehouses = context.Warehouses.Where(tbl => tbl.Status == "1").OrderBy(tbl => tbl.WarehouseCode).Select(tbl => new KeysValuesModel { Key = tbl.Id, Value = tbl.WarehouseCode + "-" + tbl.WarehouseName }).Distinct().ToList();
                return lstWarehouses;
            }
            catch (Exception ex)
            {
                var msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Returns the next code for a setting without writing it back. The stored row changes only
        /// when it has to be created. Example: an existing row holding "PO105" yields "PO106", and
        /// the row keeps "PO105".
        /// </summary>
        private string GetSettingValue(string stgGroup, string stgName)
        {
            try
            {
                string s = "";
                var _Entity = context.Settings.Where(d => d.StgGroup == stgGroup && d.StgName == stgName).FirstOrDefault();
                if (_Entity != null)
                {
                    // The stored value must contain letters followed by digits, or Increment
                    // throws and the catch below wraps the error.
                    s = Increment(_Entity.StgValue, Mode.AlphaNumeric);
                }
                else
                {
                    // With no row, an empty value is passed in. SetSettingValue swaps it for the
                    // group's seed, saves it and returns it. The first call for group "PO"
                    // therefore stores "PO100" and returns "PO101".
                    s = SetSettingValue(stgGroup, stgName, s);
                    s = Increment(s, Mode.AlphaNumeric);
                }
                return s;
            }
            catch (Exception ex)
            {
                string msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name;
                throw new Exception(msg, ex);
            }
        }

        public enum Mode
        {
            AlphaSurfix, AlphaPrefix, AlphaOnly, NumberOnly, AlphaNumeric,
        }

        public static string Increment(string text, Mode mode)
        {
            // The pattern matches the first run of letters followed directly by digits. Characters
            // before or after that run are dropped from the result.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"([a-zA-Z]+)(\d+)");

            System.Text.RegularExpressions.Match result = re.Match(text);

            string alpha = result.Groups[1].Value;

            string num = result.Groups[2].Value;

            // The digits are parsed as an int, so leading zeros are lost ("A007" gives "A8"). Text
            // with no match leaves num empty, and int.Parse then throws FormatException. More
            // digits than an int can hold throw OverflowException.
            string nextWord = alpha + (int.Parse(num) + 1).ToString();

            return nextWord;
        }

        /// <summary>
        /// Writes stgVal to the Settings row for this group and name and returns the value stored.
        /// An existing row is overwritten and stamped with localDateTime and cUserId. A missing row
        /// is created, seeded by group.
        /// </summary>
        private string SetSettingValue(string stgGroup, string stgName, string stgVal)
        {
            string returnVal = "";
            try
            {

                var _Entity = context.Settings.Where(d => d.StgGroup == stgGroup && d.StgName == stgName).FirstOrDefault();
                if (_Entity != null)
                {
                    _Entity.StgValue = stgVal;
                    _Entity.SysModified = localDateTime;
                    _Entity.SysModifier = cUserId;
                    // Saved at once, so the new value is in the database before this method
                    // returns.
                    context.SaveChanges();
                }
                else
                {
                    // Seeds by group. "AdocJC" seeds with the prefix "DJC", not its own name. A
                    // group not listed keeps the stgVal passed in, so the empty value from
                    // GetSettingValue is stored as is, and the later Increment call throws.
                    if (stgGroup == "PO")
                        stgVal = "PO100";
                    else if (stgGroup == "WO")
                        stgVal = "WO100";
                    else if (stgGroup == "POReceipt")
                        stgVal = "POR1000";
                    else if (stgGroup == "AJC")
                        stgVal = "AJC1000";
                    else if (stgGroup == "GJC")
                        stgVal = "GJC1000";
                    else if (stgGroup == "AdocJC")
                        stgVal = "DJC1000";
                    else if (stgGroup == "BOM")
                        stgVal = "BOM1000";
                    else if (stgGroup == "EMP")
                        stgVal = "EMP1000";
                    else if (stgGroup == "CST")
                        stgVal = "CST1000";
                    else if (stgGroup == "VEN")
                        stgVal = "VEN1000";
                    else if (stgGroup == "ITM")
                        stgVal = "ITM1000";

                    // Every new row is typed "String" with Status "1", and created and modified
                    // carry the same time and user.
                    Setting obj = new Setting
                    {
                        StgGroup = stgGroup,
                        StgName = stgName,
                        ValueType = "String",
                        StgValue = stgVal,
                        Status = "1",
                        SysCreated = localDateTime,
                        SysCreator = cUserId,
                        SysModified = localDateTime,
                        SysModifier = cUserId
                    };

                    context.Settings.Add(obj);
                    context.SaveChanges();
                }
                // Returns what was stored, the seed when a row was created, so the caller can
                // increment it.
                returnVal = stgVal;
                return returnVal;
            }
            catch (Exception ex)
            {
                String msg = ex.Message + "@~@" + actionType + "@~@" + actionName + "@~@" + controllerName + "@~@" + MethodBase.GetCurrentMethod().Name + "";
                throw new Exception(msg, ex);
            }
        }

    }

}
