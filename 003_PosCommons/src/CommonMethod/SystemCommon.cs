/*
 * Holds the point-of-sale system parameters in one static dictionary. The first getInstance call
 * fills it, first from pos.ini and then from the SYSTEM_PARAM table, using brand-specific rows
 * when the store has a brand code. getObjectSystemParam and getStringSystemParam read it and
 * return an empty string for a missing or null entry. setSystemParam writes a change to the table
 * and then to the dictionary. Any read made before getInstance has run sees empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using PosCommons.Database;
using NLog;
using PosCommons.OperateIniFile;

namespace PosCommons.CommonMethod
{
    public class SystemCommon
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set on the first getInstance call, which is the only place the two loaders run; later
        /// calls return it without reloading.
        /// </summary>
        private static SystemCommon _instance = null;
        /// <summary>
        /// Filled by getStoreBrand through its ref argument; if it is still empty after that call,
        /// the per-store query runs instead of the brand query.
        /// </summary>
        public static String flCode = "";//上传云统一 标识 200002
        public static SystemCommon getInstance()
        {          
            if (_instance == null)
            {
                _instance = new SystemCommon();
                // 加载系统参数
                initSystemConfigParam();
                // 加载数据库参数
                initSystemDbParam();
            }
            return _instance;
        }

        private static Dictionary<String, Object> systemParams = new Dictionary<string, object>();

        private static void initSystemConfigParam()
        {
            try {
            string serverName = OperateIniFile.OperateIniFile.ReadIniData("Server", "Name", "", ".\\pos.ini");
            string dbName = OperateIniFile.OperateIniFile.ReadIniData("DB", "Name", "", ".\\pos.ini");
            string userName = OperateIniFile.OperateIniFile.ReadIniData("User", "Name", "", ".\\pos.ini");
            string pswValue = OperateIniFile.OperateIniFile.ReadIniData("PassWord", "Value", "", ".\\pos.ini");
            string marketid = OperateIniFile.OperateIniFile.ReadIniData("System", "marketid", "", ".\\pos.ini");
            string scaleId = OperateIniFile.OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");
            string restful = OperateIniFile.OperateIniFile.ReadIniData("System", "restful", "", ".\\pos.ini");

            // Existing keys are removed first, so the Add calls below cannot throw on a duplicate
            // if this loader runs again.
            if (systemParams.ContainsKey("serverName"))
            {
                systemParams.Remove("serverName");
            }
            if (systemParams.ContainsKey("dbName"))
            {
                systemParams.Remove("dbName");
            }
            if (systemParams.ContainsKey("userName"))
            {
                systemParams.Remove("userName");
            }
            if (systemParams.ContainsKey("pswValue"))
            {
                systemParams.Remove("pswValue");
            }
            if (systemParams.ContainsKey("PRODUCT_STORE_ID"))
            {
                systemParams.Remove("PRODUCT_STORE_ID");
            }
            if (systemParams.ContainsKey("scaleId"))
            {
                systemParams.Remove("scaleId");
            }
            if (systemParams.ContainsKey("restful"))
            {
                systemParams.Remove("restful");
            }
            
                systemParams.Add("serverName", serverName);
                systemParams.Add("dbName", dbName);
                systemParams.Add("userName", userName);
                systemParams.Add("pswValue", pswValue);
                // The ini marketid value is stored under PRODUCT_STORE_ID, the key the database
                // loader uses to choose store rows.
                systemParams.Add("PRODUCT_STORE_ID", marketid);
                systemParams.Add("scaleId", scaleId);
                systemParams.Add("restful", restful);
            }catch(Exception e){
                // A failure is only logged; if it happens before the Add calls, PRODUCT_STORE_ID
                // is absent and the database loader fails on its lookup.
                logger.Error("加载系统参数出错" + e.Message);
            }
        }

        private static void initSystemDbParam() {
            try {
                DataBase db1 = new DataBase();
                // Besides returning a model, this call sets flCode, which decides which query runs
                // below.
                Model.ReturnBaseModel model = Database.BLL.DbBLL.getStoreBrand((systemParams["PRODUCT_STORE_ID"]).ToString(), ref flCode);
                
                if (flCode == "")
                {
                    // Loads rows whose PARAM_ID is 9999 or the store id. The indexer assignment
                    // lets a later row, or a row named like an ini key, overwrite an earlier
                    // value. Single quotes are doubled so the id stays one SQL literal.
                    string sql = "SELECT s.PARAM_NAME, s.PARAM_VALUE, s.REGEXP_STR FROM SYSTEM_PARAM s WHERE s.PARAM_ID='9999' or s.PARAM_ID='" + (systemParams["PRODUCT_STORE_ID"]).ToString().Replace("'", "''") + "'";
                    List<Dictionary<String, Object>> lis = db1.getDictionaryList(sql);
                    foreach (Dictionary<String, Object> dic in lis)
                    {
                        systemParams[dic["PARAM_NAME"].ToString()] = dic["PARAM_VALUE"];
                    }
                }
                else
                {
                    // Brand query: keeps only parameters whose REGEXP_STR equals the brand code
                    // and whose matching PRODUCT_STORE row has this store id.
                    string sql = "SELECT a.PARAM_NAME, a.PARAM_VALUE, a.REGEXP_STR from SYSTEM_PARAM a INNER JOIN PRODUCT_STORE b on a.REGEXP_STR=b.BRAND_CODE where a.REGEXP_STR='" + StringUtil.toString(flCode).Replace("'", "''") + "' and b.PRODUCT_STORE_ID='" + (systemParams["PRODUCT_STORE_ID"]).ToString().Replace("'", "''") + "'";
                    List<Dictionary<String, Object>> lis = db1.getDictionaryList(sql);
                    if (lis.Count > 0)
                    {
                        try
                        {
                            foreach (Dictionary<String, Object> dic in lis)
                            {
                                // Add, unlike the indexer, throws on a name already present, such
                                // as a repeated PARAM_NAME. The loop then stops, rows already
                                // added remain, and the user sees an error dialog.
                                systemParams.Add(dic["PARAM_NAME"].ToString(), dic["PARAM_VALUE"]);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("加载系统参数密钥出错" + ex.Message);
                            PosCommons.UI.MessageDialog.showDialog("失败消息", "加载系统参数密钥出错,请联系管理员");
                        }
                        //更新通用加载参数 防止密钥更新异常
                        try
                        {
                            // Fills in general parameters after the brand rows, skipping three QM_
                            // names. No PARAM_ID filter applies, and the ContainsKey check means
                            // brand values win, as does the first row seen for any name.
                            string sql1 = "SELECT s.PARAM_NAME, s.PARAM_VALUE, s.REGEXP_STR FROM SYSTEM_PARAM s WHERE s.PARAM_NAME!='QM_GRANTRCODE' and s.PARAM_NAME!='QM_OPEN_ID' and s.PARAM_NAME!='QM_OPEN_KEY'";
                            List<Dictionary<String, Object>> lis1 = db1.getDictionaryList(sql1);
                            foreach (Dictionary<String, Object> dic in lis1)
                            {
                                if (!systemParams.ContainsKey(dic["PARAM_NAME"].ToString()))
                                {
                                    systemParams.Add(dic["PARAM_NAME"].ToString(), dic["PARAM_VALUE"]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("加载系统参数出错" + ex.Message);
                        }
                    }
                    else
                    {
                        // No brand rows matched, so the same store query as in the empty-flCode
                        // branch is used.
                        sql = "SELECT s.PARAM_NAME, s.PARAM_VALUE, s.REGEXP_STR FROM SYSTEM_PARAM s WHERE s.PARAM_ID='9999' or s.PARAM_ID='" + (systemParams["PRODUCT_STORE_ID"]).ToString().Replace("'", "''") + "'";
                        lis = db1.getDictionaryList(sql);
                        foreach (Dictionary<String, Object> dic in lis)
                        {
                            systemParams[dic["PARAM_NAME"].ToString()] = dic["PARAM_VALUE"];
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure, including a missing PRODUCT_STORE_ID key, is logged and shown
                // in a dialog, and whatever was already loaded is kept.
                logger.Error("加载系统参数出错" + e.Message);
                PosCommons.UI.MessageDialog.showDialog("失败消息", e.Message);
            }
        }

        /// <summary>
        /// Returns true only when the update touched at least one row; an unchanged value returns
        /// false without a database call.
        /// </summary>
        public static bool setSystemParam(String paramKey, Object paramValue)
        {
            bool success = false;
            // Compares with object.Equals against the cached value, or against an empty string for
            // a missing key. A value of a different type, such as int 1 against string "1",
            // therefore counts as a change.
            if (getObjectSystemParam(paramKey).Equals(paramValue))
            {
                return success;
            }
            else {
                DataBase db = new DataBase();
                Dictionary<String, Object> p = new Dictionary<String, Object>();
                StringBuilder strSql = new StringBuilder();
                strSql.Append("update SYSTEM_PARAM set PARAM_VALUE = @PARAM_VALUE ");
                // The update matches on PARAM_NAME only, so every row with that name changes,
                // whatever its PARAM_ID.
                strSql.Append("where PARAM_NAME = @PARAM_NAME");
                p.Add("PARAM_NAME", paramKey);
                p.Add("PARAM_VALUE", paramValue);
                int n = db.update(strSql.ToString(), p);
                success = n > 0;
                if (success)
                {
                    // The cache changes only after the table does, so an update that touches zero
                    // rows leaves the cache as it was.
                    systemParams.Remove(paramKey);
                    systemParams.Add(paramKey, paramValue);
                }
                return success;
            }
        }

        public static object getObjectSystemParam(String paramKey) {
            return (systemParams.ContainsKey(paramKey) && systemParams[paramKey] != null) ? systemParams[paramKey] : "";
        }
        public static String getStringSystemParam(String paramKey)
        {
            return (systemParams.ContainsKey(paramKey) && systemParams[paramKey] != null) ? systemParams[paramKey].ToString() : "";
        }

        /// <summary>
        /// Puts an underscore before each run of capitals and upper-cases the result. For example,
        /// productStoreId becomes product_Store_Id and then PRODUCT_STORE_ID, and a run such as ID
        /// in userID stays together as USER_ID.
        /// </summary>
        public static String upperCharToUnderLine(String param)
        {
            StringBuilder temp = new StringBuilder(param);
            if (Regex.IsMatch(param, @"[A-Z]"))
            {
                Regex regex = new Regex(@"[A-Z]+");
                MatchCollection matchsidsList = regex.Matches(param);
                foreach (Match matchsid in matchsidsList)
                {
                    // StringBuilder.Replace changes every occurrence of the matched text, so a run
                    // that appears twice is prefixed twice: aBcB becomes a__Bc__B.
                    temp = temp.Replace(matchsid.Value, "_" + matchsid.Value);
                }
                // Collapses those doubled underscores, turning a__Bc__B into a_Bc_B, which
                // upper-cases to A_BC_B.
                temp = temp.Replace("__", "_");
            }
            return temp.ToString().ToUpper();
        }


        public static string String2Unicode(string source)
        {
            var bytes = Encoding.Unicode.GetBytes(source);
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < bytes.Length; i += 2)
                stringBuilder.AppendFormat("\\u{0}{1}", bytes[i + 1].ToString("x").PadLeft(2, '0'),
                    bytes[i].ToString("x").PadLeft(2, '0'));
            return stringBuilder.ToString();
        }
    }
}
