/*
 * Reads delivery documents and print settings from the database through the DataBase helper. The
 * delivery methods run several parameterised queries keyed on one document id and fill the
 * caller's ref lists in order: header rows first, then items, then boxes in the fuller overload.
 * The template and title lookups first try the given store and fall back to the store id
 * "DEFAULT", reporting success even when neither has a value. Status comes back in a
 * ReturnBaseModel whose flag is "S", or "F" with the exception message; SelectFxName instead
 * writes a name straight into its ref argument.
 */
namespace PrintTemplate.DAL
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Text;
    using PosCommons.Database;
    using PosCommons.Model;
    using PrintTemplate.Model;
    using PosCommons.UI;
    using NLog;
    public class DbDAL
    {
        readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 查询送货数据
        /// </summary>
        /// <param name="docId">订单编号</param>
        public ReturnBaseModel DeliveryData(string docId, ref List<DeliveryHeaderPModel> headers, ref List<DeliveryItemPModel> items
            ,ref List<DeliveryBModel> boxItems)
        {
            // Returns flag "S" when all three queries finish. On an exception, the lists assigned
            // before the failing query keep their results and the rest keep what the caller passed
            // in.
            ReturnBaseModel returnBaseModel = new ReturnBaseModel();
            try
            {

                StringBuilder strSql = new StringBuilder();
                // Header query: DELIVERY_COMPANY_NAME comes from the party group paying for the
                // source store and CARRIER_COMPANY_NAME from the header's carrier party; the
                // aliases match the property names of DeliveryHeaderPModel.
                strSql.Append(" SELECT DH.DOC_ID,DH.CREATED_STAMP,DH.SCALE_ID,DH.PRODUCT_STORE_ID,DH.PRODUCT_STORE_ID_TO,DH.POSTING_DATE,DH.PS_MODE,DH.CARRIER_PLAN,DH.CARRIER_MODE,");
                strSql.Append(" P.NAME,PSF.STORE_NAME,PST.STORE_NAME AS STORE_NAME_TO,PSF.ADDRESS,PSF.TELEPHONE,DH.USER_ID,PG.GROUP_NAME AS DELIVERY_COMPANY_NAME,PG2.GROUP_NAME AS CARRIER_COMPANY_NAME ");
                // LEFT JOINs keep the header even when the store, person or party rows are
                // missing; the joined columns then come back null.
                strSql.Append(" FROM DELIVERY_HEADER DH ");
                strSql.Append(" LEFT JOIN PRODUCT_STORE PSF ON DH.PRODUCT_STORE_ID=PSF.PRODUCT_STORE_ID ");
                strSql.Append(" LEFT JOIN PRODUCT_STORE PST ON DH.PRODUCT_STORE_ID_TO=PST.PRODUCT_STORE_ID ");
                strSql.Append(" LEFT JOIN PERSON P ON P.PARTY_ID=DH.USER_ID ");
                strSql.Append(" LEFT JOIN PARTY_GROUP PG ON PG.PARTY_ID=PSF.PAY_TO_PARTY_ID ");
                strSql.Append(" LEFT JOIN PARTY_GROUP PG2 ON PG2.PARTY_ID=DH.CARRIER_PARTY_ID ");
                strSql.Append(" WHERE DH.DOC_ID=@DOC_ID ");
                SqlParameter[] parameter ={
                                    new SqlParameter("@DOC_ID", docId)
                                };
                DataBase db = new DataBase();
                headers = db.GetDataSql<DeliveryHeaderPModel>(strSql.ToString(), parameter);

                strSql.Clear();
                strSql.Append(" SELECT DI.PRODUCT_ID,DI.QUANTITY,DI.PRICE,P.PRODUCT_NAME,UOM.DESCRIPTION AS P_UNIT, ");
                // GROSS_QUANTITY is summed in SQL, e.g. RETURN_QUANTITY 2 and QUANTITY 10 give 12;
                // under SQL rules a null in either column makes the sum null.
                strSql.Append(" DI.MEMO,DI.DOC_ID,DI.LINE_NO,DI.PRIMARY_UNIT,DI.BOX_ID,DI.RETURN_QUANTITY,DI.RETURN_QUANTITY+DI.QUANTITY AS GROSS_QUANTITY,F.FACILITY_NAME ");
                strSql.Append(" FROM DELIVERY_ITEM DI ");
                strSql.Append(" LEFT JOIN PRODUCT P ON P.PRODUCT_ID=DI.PRODUCT_ID ");
                strSql.Append(" LEFT JOIN UOM UOM ON UOM.UOM_ID=DI.PRIMARY_UNIT ");
                strSql.Append(" LEFT JOIN FACILITY F ON F.FACILITY_ID=DI.FACILITY_ID ");
                strSql.Append(" WHERE DI.DOC_ID=@DOC_ID ");
                parameter =new SqlParameter[]{
                                    new SqlParameter("@DOC_ID", docId)
                                };
                items = db.GetDataSql<DeliveryItemPModel>(strSql.ToString(),parameter);

                strSql.Clear();
                // All DELIVERY_BOX columns are selected for the document; only this overload loads
                // boxes.
                strSql.Append(" SELECT * FROM DELIVERY_BOX ");
                strSql.Append(" WHERE DOC_ID=@DOC_ID ");
                parameter =new SqlParameter[]{
                                    new SqlParameter("@DOC_ID", docId)
                                };
                boxItems = db.GetDataSql<DeliveryBModel>(strSql.ToString(), parameter);


                returnBaseModel.flag = "S";
            }
            catch (System.Exception ex)
            {
                returnBaseModel.flag = "F";
                returnBaseModel.msg = ex.Message;
                // Unlike the other methods, this failure path also shows the exception stack trace
                // in a message box before returning.
                MessageUtil.ShowMessageBox(ex.StackTrace, "提示信息", 0);
                return returnBaseModel;
            }
            return returnBaseModel;
        }

  /// <summary>
        /// 查询打印文件模板
        /// </summary>
        /// <param name="productStoreId">商店编号</param>
        public ReturnBaseModel PrintTemplate(string productStoreId,ref string template)
        {
            // Two-step lookup: the store's own PRINT_TEMPLATE constant wins, and the row for store
            // id "DEFAULT" is read only when that first lookup yields null.
            ReturnBaseModel returnBaseModel = new ReturnBaseModel();

            try
            {

                StringBuilder strSql = new StringBuilder();
                strSql.Append(" SELECT CONSTANT_VALUE ");
                strSql.Append(" FROM DLL_CONSTANT ");
                strSql.Append(" WHERE STORE_ID=@STORE_ID ");
                strSql.Append(" AND CONSTANT_NAME='PRINT_TEMPLATE' ");
                SqlParameter[] parameter ={
                                    new SqlParameter("@STORE_ID", productStoreId)
                                };
                DataBase db = new DataBase();
                object constanValue = null;
                constanValue = db.ExecuteScalar(strSql.ToString(), parameter);
                // Only a null result counts as missing; any non-null value is converted with
                // ToString and returned.
                if (constanValue != null)
                {
                    template = constanValue.ToString();
                    returnBaseModel.flag = "S";
                    returnBaseModel.msg = "操作成功.";
                    return returnBaseModel;//返回当前来源商店的模板路径
                }
                strSql.Clear();
                strSql.Append(" SELECT CONSTANT_VALUE ");
                strSql.Append(" FROM DLL_CONSTANT ");
                strSql.Append(" WHERE STORE_ID=@STORE_ID ");
                strSql.Append(" AND CONSTANT_NAME='PRINT_TEMPLATE' ");
                parameter =new SqlParameter[]{
                                    new SqlParameter("@STORE_ID", "DEFAULT")
                                };
                // When the default store has no value either, template is set to null and the flag
                // is still "S", so callers must check template as well as the flag.
                constanValue = null;
                constanValue = db.ExecuteScalar(strSql.ToString(), parameter);
                if (constanValue != null)
                {
                    template = constanValue.ToString();
                }
                else
                {
                    template = null;
                }
                returnBaseModel.flag = "S";
                returnBaseModel.msg = "操作成功.";
                return returnBaseModel;
            }
            catch (System.Exception ex)
            {
                // On an exception template keeps the caller's value, since it is assigned only
                // after a lookup completes.
                returnBaseModel.flag = "F";
                returnBaseModel.msg = ex.Message;
                return returnBaseModel;
            }
        }


        /// <summary>
        /// 查询送货数据
        /// </summary>
        /// <param name="docId">订单编号</param>
        public ReturnBaseModel DeliveryData(string docId, ref List<DeliveryHeaderPModel> headers, ref List<DeliveryItemPModel> items)
        {
            // Success and failure are reported as in the three-list overload, but without a
            // message box; headers stay filled if the items query fails.
            ReturnBaseModel returnBaseModel = new ReturnBaseModel();
            try
            {
                StringBuilder strSql = new StringBuilder();
                // Shorter variant without boxes: ADDRESS and TELEPHONE come from the store in
                // MANIPULATE_STORE_ID instead of the source store, and the party group name is
                // aliased RETURN_COMPANY_NAME rather than DELIVERY_COMPANY_NAME.
                strSql.Append(" SELECT DH.DOC_ID,DH.CREATED_STAMP,DH.SCALE_ID,DH.PRODUCT_STORE_ID,DH.PRODUCT_STORE_ID_TO,DH.POSTING_DATE,DH.PS_MODE,");
                strSql.Append(" P.NAME,PSF.STORE_NAME,PST.STORE_NAME AS STORE_NAME_TO,MPS.ADDRESS,MPS.TELEPHONE,DH.USER_ID,PG.GROUP_NAME AS RETURN_COMPANY_NAME ");
                strSql.Append(" FROM DELIVERY_HEADER DH ");
                strSql.Append(" LEFT JOIN PRODUCT_STORE PSF ON DH.PRODUCT_STORE_ID=PSF.PRODUCT_STORE_ID ");
                strSql.Append(" LEFT JOIN PRODUCT_STORE PST ON DH.PRODUCT_STORE_ID_TO=PST.PRODUCT_STORE_ID ");
                strSql.Append(" LEFT JOIN PRODUCT_STORE MPS ON DH.MANIPULATE_STORE_ID=MPS.PRODUCT_STORE_ID ");
                strSql.Append(" LEFT JOIN PERSON P ON P.PARTY_ID=DH.USER_ID ");
                strSql.Append(" LEFT JOIN PARTY_GROUP PG ON PG.PARTY_ID=PSF.PAY_TO_PARTY_ID ");
                strSql.Append(" WHERE DH.DOC_ID=@DOC_ID ");
                SqlParameter[] parameter ={
                                    new SqlParameter("@DOC_ID", docId)
                                };
                DataBase db = new DataBase();
                headers = db.GetDataSql<DeliveryHeaderPModel>(strSql.ToString(), parameter);

                strSql.Clear();
                strSql.Append(" SELECT DI.PRODUCT_ID,DI.QUANTITY,DI.PRICE,P.PRODUCT_NAME,UOM.DESCRIPTION AS P_UNIT, ");
                // Items here carry FACILITY_ID but not RETURN_QUANTITY or GROSS_QUANTITY, so those
                // properties are not filled from this query.
                strSql.Append(" DI.MEMO,DI.DOC_ID,DI.LINE_NO,DI.PRIMARY_UNIT,DI.BOX_ID,F.FACILITY_NAME,DI.FACILITY_ID ");
                strSql.Append(" FROM DELIVERY_ITEM DI ");
                strSql.Append(" LEFT JOIN PRODUCT P ON P.PRODUCT_ID=DI.PRODUCT_ID ");
                strSql.Append(" LEFT JOIN UOM UOM ON UOM.UOM_ID=DI.PRIMARY_UNIT ");
                strSql.Append(" LEFT JOIN FACILITY F ON F.FACILITY_ID=DI.FACILITY_ID ");
                strSql.Append(" WHERE DI.DOC_ID=@DOC_ID ");
                parameter =new SqlParameter[]{
                                    new SqlParameter("@DOC_ID", docId)
                                };
                items = db.GetDataSql<DeliveryItemPModel>(strSql.ToString(), parameter);
                returnBaseModel.flag = "S";
            }
            catch (System.Exception ex)
            {
                returnBaseModel.flag = "F";
                returnBaseModel.msg = ex.Message;
                return returnBaseModel;
            }
            return returnBaseModel;
        }

         /// <summary>
        /// 查询打印抬头
        /// </summary>
        /// <param name="productStoreId">商店编号</param>
        /// <param name="titalType">抬头编号类型</param>
        public ReturnBaseModel PrintTital(string productStoreId,string titalType,ref string tital)
        {
            // Same store-then-"DEFAULT" fallback as PrintTemplate, but the constant name comes
            // from titalType; e.g. a type missing for store S01 but set for DEFAULT returns the
            // DEFAULT value.
            ReturnBaseModel returnBaseModel = new ReturnBaseModel();
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append(" SELECT CONSTANT_VALUE ");
                strSql.Append(" FROM DLL_CONSTANT ");
                strSql.Append(" WHERE STORE_ID=@STORE_ID ");
                strSql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                SqlParameter[] parameter ={
                                    new SqlParameter("@STORE_ID", productStoreId),
                                    new SqlParameter("@CONSTANT_NAME", titalType)
                                };
                DataBase db = new DataBase();
                object constanValue = null;
                constanValue = db.ExecuteScalar(strSql.ToString(), parameter);
                if (constanValue != null)
                {
                    tital = constanValue.ToString();
                    returnBaseModel.flag = "S";
                    returnBaseModel.msg = "操作成功.";
                    return returnBaseModel;

                }
                strSql.Clear();
                strSql.Append(" SELECT CONSTANT_VALUE ");
                strSql.Append(" FROM DLL_CONSTANT ");
                strSql.Append(" WHERE STORE_ID=@STORE_ID ");
                strSql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                parameter =new SqlParameter[]{
                                    new SqlParameter("@STORE_ID", "DEFAULT"),
                                     new SqlParameter("@CONSTANT_NAME", titalType)
                                };
                // A missing default sets tital to null with flag "S"; an exception leaves tital as
                // passed in and sets "F".
                constanValue = null;
                constanValue = db.ExecuteScalar(strSql.ToString(), parameter);
                if (constanValue != null)
                {
                    tital = constanValue.ToString();
                }
                else
                {
                    tital = null;
                }
                returnBaseModel.flag = "S";
                returnBaseModel.msg = "操作成功.";
                return returnBaseModel;
            }
            catch (System.Exception ex)
            {
                returnBaseModel.flag = "F";
                returnBaseModel.msg = ex.Message;
                return returnBaseModel;
            }
        }

        public void SelectFxName(string flCode, string fxCode, ref string fxName)
        {
            //实例化dataBase对象,并写sql语句
            DataBase dataBase = new DataBase();
            // Looks up FX_NAME in ZDEV_PARAM_CONTENT for the pair of codes. Single quotes in each
            // code are doubled before being placed inside the quoted SQL literals, and
            // string.Format writes a null code as an empty string.
            string sql = string.Format("SELECT *  FROM ZDEV_PARAM_CONTENT WHERE  FX_CODE='{0}' AND FL_CODE = '{1}'",
                fxCode == null ? null : fxCode.Replace("'", "''"),
                flCode == null ? null : flCode.Replace("'", "''"));
            //声明一个数据集
            System.Data.DataSet dataSet = dataBase.GetDataSet(sql);
            // No status is returned: when the set is null or has no rows, fxName is left
            // untouched.
            if (dataSet!=null && dataSet.Tables[0].Rows.Count>0)
            {
                // Every matching row overwrites fxName, so with several matches the last row read
                // wins (rows A then B leave B); a database NULL in FX_NAME yields an empty string.
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    fxName = dataSet.Tables[0].Rows[i]["FX_NAME"].ToString();
                }
            }
        }
    }
}
