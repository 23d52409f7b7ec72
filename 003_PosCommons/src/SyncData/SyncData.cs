/*
 * Gathers locally stored sales, payment and stock rows not yet flagged IS_SYNC into JSON payloads,
 * flags them once a payload comes back, and upserts downloaded master data into local tables.
 * getUploadData reads SyncConfig.xml, queries each listed table through uploadSql and serialises
 * each group with datasetToJson. The update...IsSync methods take that JSON back, flag headers
 * whose update stamp is unchanged, and then flag child rows by the header ids they collected. The
 * insert... methods walk a downloaded DataSet and, per row, update the existing local row or
 * insert a new one through DbBLL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using Newtonsoft.Json;
using System.Windows.Forms;
using PosCommons.Database;
using System.Data.SqlClient;
using PosCommons.Model.SyncModel;
using PosCommons.Database.BLL;
using PosCommons.Model;
using PosCommons.NetWork;
using PosCommons.CommonMethod;
using PosCommons.UUID;

namespace PosCommons.SyncData
{
    public class SyncData
    {
        /// <summary>
        /// Receives one Description attribute for every JSON payload that getUploadData adds to its
        /// result, in the same order. This class never clears it, so entries from earlier calls
        /// stay ahead of the entries for the current call.
        /// </summary>
        public static List<string> tranNames = new List<string>();

        /// <summary>
        /// 上传数据
        /// </summary>
        public static List<string> orderIdList = new List<string>();
        /// <summary>
        /// payIdList is filled by the PAYMENT step of getUploadData from that step's PAYMENT_ID
        /// values and read by the MIYA_PAYMENT step. orderIdList above works the same way for
        /// ORDER_HEADER ids, which ORDER_ITEM and PAYMENT read. Both are static, so the hand-off
        /// works only while one call runs at a time.
        /// </summary>
        public static List<string> payIdList = new List<string>();
        /// <summary>
        /// Shared connection helper used by getUploadData and uploadSql. The update and insert
        /// methods each create their own local DataBase, which hides this field inside them.
        /// </summary>
        private static DataBase db = new DataBase();
        /// <summary>
        /// Set again at the start of every getUploadData call. That value is written into the added
        /// "id" column of every row in every non-order table produced by the call.
        /// </summary>
        public static String uuid = null;
        /// <summary>
        /// 获取上传数据
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static List<string> getUploadData(string nodeName)
        {
            // Reads the config element named nodeName and treats each of its child elements as one
            // upload group. A group named "Order" is queried as linked header, item, payment and
            // MIYA_PAYMENT tables, and every other group as independent tables. Each group that
            // yields at least one non-empty table becomes one JSON string. The result is empty
            // when the config file is missing or nothing is pending, and null after any exception.
            try
            {
                // Fetched once per call, so all rows stamped in this call share one id value.
                uuid = SetUpUUID.getSyncId();
                // The store id from system parameters is written into the productStoreId column of
                // every non-order table, next to the uuid.
                string storeId = SystemCommon.getStringSystemParam("PRODUCT_STORE_ID");
                List<string> list = new List<string>();
                // The path is relative to the application's base directory, so the XML folder must
                // sit beside the running program's files. When the file is absent, no query runs
                // and the empty list is returned.
                string synConfigPath = AppDomain.CurrentDomain.BaseDirectory + @"XML\SyncConfig.xml";
                if (File.Exists(synConfigPath))
                {
                    XmlDocument doc = new XmlDocument();//用XmlDocument类打开XML文件        
                    // With no resolver, Load does not fetch external DTDs or entities that the
                    // file refers to. The file is read from disk only.
                    doc.XmlResolver = null;
                    doc.Load(synConfigPath);//加载XML文件（可以是XML文本、一个流、XmlReader的派生类）              
                    // The "//" prefix picks the first element with this name anywhere in the
                    // document. If there is none, selectNode is null, the ChildNodes access below
                    // throws, and the catch returns null.
                    XmlNode selectNode = doc.SelectSingleNode("//" + nodeName);
                    // uploadSql builds each query as SqlString1 + table name + SqlString2, so
                    // SqlString1 must end where a table name can follow. SqlString2 must leave a
                    // WHERE clause that an appended " AND ..." can extend. Both elements must
                    // exist in the file, or InnerText on a null node throws into the catch.
                    string sqlString1 = doc.SelectSingleNode("//SqlString1").InnerText;
                    string sqlString2 = doc.SelectSingleNode("//SqlString2").InnerText;
                    // Holds the extra filter for the current table in non-order groups. It is
                    // reset to empty for every table except INVENTORY_TRANSFER, so that filter
                    // never carries over to the next table.
                    string sqlString3 = "";
                    XmlNodeList xmlNodes = selectNode.ChildNodes;
                    if (xmlNodes.Count > 0)
                    {
                        // The loop casts every child node to XmlElement. An XML comment or text
                        // node directly under the selected element fails the cast, and the whole
                        // call returns null through the catch.
                        foreach (XmlElement xe in xmlNodes)
                        {
                            // A fresh DataSet per group keeps each group's tables in a separate
                            // payload and a separate tranNames entry.
                            DataSet ds = new DataSet();
                            // The Order group is handled apart because its tables are linked by
                            // ids gathered in earlier steps. Each child's text is a table name,
                            // and the children must appear in the order ORDER_HEADER, ORDER_ITEM,
                            // PAYMENT, MIYA_PAYMENT for the id lists to be filled before they are
                            // read.
                            if (xe.Name == "Order")
                            {
                                XmlNodeList orderNodes = xe.ChildNodes;
                                if (orderNodes.Count > 0)
                                {
                                    foreach (XmlElement oe in orderNodes)
                                    {
                                        // Any other child text inside the Order group matches no
                                        // branch and is ignored.
                                        if (oe.InnerText == "ORDER_HEADER")
                                        {
                                            // Only this step clears and refills orderIdList. An
                                            // Order group without ORDER_HEADER would make the item
                                            // and payment steps read the ids left by an earlier
                                            // call.
                                            orderIdList.Clear();
                                            // Unsynced means IS_SYNC is '0', NULL or an empty
                                            // string. All columns are selected, so the payload
                                            // carries ORDER_ID and LAST_UPDATED_STAMP, which
                                            // updateOrderIsSync later reads back.
                                            DataTable orderDt = db.GetDataTable("SELECT * FROM ORDER_HEADER WHERE IS_SYNC = '0' OR IS_SYNC IS NULL OR IS_SYNC = ''");
                                            if (orderDt.Rows.Count > 0 && orderDt != null)
                                            {
                                                foreach (DataRow od in orderDt.Rows)
                                                {
                                                    orderIdList.Add(od["ORDER_ID"].ToString());
                                                }

                                                // The table is named after the config text so the
                                                // serialised JSON keys it by that name. The update
                                                // methods recognise tables by this name.
                                                orderDt.TableName = oe.InnerText;
                                                ds.Tables.Add(orderDt);
                                            }
                                        }
                                        else if (oe.InnerText == "ORDER_ITEM")
                                        {
                                            // Items are queried only when headers were found. With
                                            // no unsynced headers, the payload holds no ORDER_ITEM
                                            // table at all.
                                            if (orderIdList != null && orderIdList.Count > 0)
                                            {
                                                // For header ids O1 and O2, the query ends with
                                                // SqlString2 followed by " AND ORDER_ID IN ('O1',
                                                // 'O2')". The item rows then match the headers of
                                                // this batch.
                                                DataTable orderItemDt = uploadSql("ORDER_ITEM", sqlString1, sqlString2, " AND ORDER_ID IN (", orderIdList);
                                                if (orderItemDt.Rows.Count > 0 && orderItemDt != null)
                                                {
                                                    orderItemDt.TableName = oe.InnerText;
                                                    ds.Tables.Add(orderItemDt);
                                                }
                                            }

                                        }
                                        else if (oe.InnerText == "PAYMENT")
                                        {
                                            // Cleared on every pass, even when there are no
                                            // orders. The MIYA_PAYMENT step then sees no ids and
                                            // adds nothing, rather than reusing an earlier call's
                                            // payments.
                                            payIdList.Clear();
                                            if (orderIdList != null && orderIdList.Count > 0)
                                            {
                                                // Payments are limited to the orders of this batch
                                                // by ORDER_ID, so a payment is sent together with
                                                // its order header.
                                                DataTable paymentDt = uploadSql("PAYMENT", sqlString1, sqlString2, " AND ORDER_ID IN (", orderIdList);
                                                if (paymentDt.Rows.Count > 0 && paymentDt != null)
                                                {
                                                    paymentDt.TableName = oe.InnerText;
                                                    ds.Tables.Add(paymentDt);
                                                    // These PAYMENT_ID values feed the MIYA_PAYMENT
                                                    // step, so that child must follow PAYMENT in the
                                                    // config.
                                                    foreach (DataRow dr in paymentDt.Rows)
                                                    {
                                                        payIdList.Add(dr["PAYMENT_ID"].ToString());
                                                    }
                                                }
                                            }

                                        }
                                        else if (oe.InnerText == "MIYA_PAYMENT")
                                        {
                                            if (payIdList != null && payIdList.Count > 0)
                                            {
                                                // MIYA_PAYMENT rows are tied to the batch through
                                                // PAYMENT_ID, not ORDER_ID.
                                                DataTable miyaPayDt = uploadSql("MIYA_PAYMENT", sqlString1, sqlString2, " AND PAYMENT_ID IN (", payIdList);
                                                if (miyaPayDt.Rows.Count > 0 && miyaPayDt != null)
                                                {
                                                    miyaPayDt.TableName = oe.InnerText;
                                                    ds.Tables.Add(miyaPayDt);
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // In non-order groups, each child's text is a table name. It is
                                // queried on its own with the config filters only, and no id list
                                // is passed.
                                XmlNodeList tranNodes = xe.ChildNodes;
                                if (tranNodes.Count > 0)
                                {
                                    foreach (XmlElement dsr in tranNodes)
                                    {
                                        // Only INVENTORY_TRANSFER gets an extra clause, taken from
                                        // SqlString4 and appended after SqlString2. This element
                                        // must exist when that table is listed, or InnerText on
                                        // null throws into the catch.
                                        if (dsr.InnerText == "INVENTORY_TRANSFER")
                                            sqlString3 = doc.SelectSingleNode("//SqlString4").InnerText;
                                        else
                                            sqlString3 = "";
                                        DataTable tranDt = uploadSql(dsr.InnerText, sqlString1, sqlString2, sqlString3, null);

                                        if (tranDt.Rows.Count > 0 && tranDt != null)
                                        {
                                            // The two added columns are moved to positions 0 and 1
                                            // so they come first in each serialised row object.
                                            // Columns added by name alone are string-typed, which
                                            // fits the uuid and the store id.
                                            tranDt.Columns.Add("id");
                                            tranDt.Columns.Add("productStoreId");
                                            tranDt.Columns["id"].SetOrdinal(0);
                                            tranDt.Columns["productStoreId"].SetOrdinal(1);
                                            foreach (DataRow dr in tranDt.Rows)
                                            {
                                                // Every row of every such table in this call gets
                                                // the same uuid and store id.
                                                dr["id"] = uuid;
                                                dr["productStoreId"] = storeId;
                                            }
                                            tranDt.TableName = dsr.InnerText;
                                            ds.Tables.Add(tranDt);
                                        }
                                    }
                                }
                            }

                            // Groups whose tables were all empty add neither a payload nor a
                            // tranNames entry. This keeps the two collections in step for the
                            // entries added in this call.
                            if (ds != null && ds.Tables.Count > 0)
                            {
                                list.Add(datasetToJson(ds));
                                tranNames.Add(xe.GetAttribute("Description"));
                            }
                        }
                    }
                }

                // Returns the JSON strings in config order. Callers pair each one with the
                // tranNames entry added alongside it.
                return list;
            }
            catch (Exception e1)
            {
                // Shows the error text in a modal message box and returns null. The caller can
                // then tell a failure apart from an empty list.
                MessageBox.Show(e1.Message);
                return null;
            }
        }

        /// <summary>
        /// 上传查询
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="sql1"></param>
        /// <param name="sql2"></param>
        /// <returns></returns>
        public static DataTable uploadSql(string tableName, string sql1, string sql2, string sql3, List<string> list)
        {
            // Builds the query as sql1 + tableName + sql2 + sql3, then appends the quoted ids and
            // a closing parenthesis. For tableName PAYMENT, sql3 " AND ORDER_ID IN (" and ids A1
            // and O'B, the text after sql2 becomes " AND ORDER_ID IN ('A1', 'O''B')". It returns
            // an empty DataTable, never null, so callers can read Rows.Count directly.
            StringBuilder sb = new StringBuilder();
            sb.Append(sql1);
            sb.Append(tableName);
            sb.Append(sql2);
            // A null or empty sql3 adds nothing. The non-order branch of getUploadData relies on
            // this for every table except INVENTORY_TRANSFER.
            if (sql3 != null && sql3.Length > 0)
                sb.Append(sql3);

            // The closing parenthesis is added only when ids are given. A caller that passes an
            // sql3 ending in "(" must pass a non-empty list, which getUploadData checks before
            // every such call.
            if (list != null && list.Count > 0)
            {
                StringBuilder sbList = new StringBuilder();
                foreach (string str in list)
                {
                    // A separator goes before every id except the first. Each single quote inside
                    // an id is doubled so the id stays one SQL string literal.
                    if (sbList.Length > 0)
                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                    else
                        sbList.Append("'" + str.Replace("'", "''") + "'");
                }

                sb.Append(sbList);
                sb.Append(")");
            }

            DataTable dt = new DataTable();
            // A null result from the database leaves the empty table created above. Any other
            // result replaces it.
            if (db.GetDataTable(sb.ToString()) != null)
                dt = db.GetDataTable(sb.ToString());
            return dt;

        }

        /// <summary>
        /// 更新订单同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateOrderIsSync(string uploadData)
        {
            // Takes a payload as built by getUploadData for the Order group and flags the uploaded
            // rows as synced. flag is "S" after the last successful update and "F" with a message
            // at the first failed one. Updates already made by then are kept. A payload containing
            // none of the four tables returns the model as constructed.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                // A local instance, so this method does not use the shared static one.
                DataBase db = new DataBase();
                // First holds the header ids whose stamps matched. The PAYMENT step clears it and
                // refills it with payment ids for MIYA_PAYMENT.
                List<string> orderIds = new List<string>();
                // There is no IsJson check here. Text that cannot be deserialised throws, and the
                // catch returns "F" with the exception message.
                DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);

                if (ds != null && ds.Tables.Count > 0)
                {
                    // Tables are handled in payload order, which follows the config order.
                    // ORDER_HEADER must come before ORDER_ITEM, and PAYMENT before MIYA_PAYMENT,
                    // for each child step to find the ids it needs.
                    foreach (DataTable dt in ds.Tables)
                    {
                        if (dt.TableName == "ORDER_HEADER")
                        {
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                orderIds.Clear();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    string id = dr["ORDER_ID"].ToString();
                                    string sql = "SELECT LAST_UPDATED_STAMP FROM ORDER_HEADER WHERE ORDER_ID = @orderId";
                                    string sqlU = "UPDATE ORDER_HEADER SET IS_SYNC = 1 WHERE ORDER_ID = @orderId";

                                    Dictionary<String, Object> keyValue = new Dictionary<string, object>();
                                    keyValue.Add("orderId", id);
                                    // Reads the stamp the order has locally now, for comparison
                                    // with the stamp that was uploaded.
                                    DataRow ar = db.GetDataRow(sql, keyValue);
                                    // A header is flagged only if its local stamp still equals the
                                    // uploaded one. If the upload carried 10:00:00 and the order
                                    // was changed locally at 10:05:00, the compare is non-zero.
                                    // The order then stays unflagged, its id is not collected, its
                                    // items stay unflagged too, and it is picked up again on the
                                    // next upload.
                                    if (DateTime.Compare(Convert.ToDateTime(ar["LAST_UPDATED_STAMP"]), Convert.ToDateTime(dr["LAST_UPDATED_STAMP"])) == 0)
                                    {
                                        int i = db.update(sqlU, keyValue);
                                        orderIds.Add(id);
                                        // Exactly one row must change per order id. Any other
                                        // count stops the method with "F".
                                        if (i == 1)
                                        {
                                            rbm.flag = "S";
                                            rbm.msg = "更新订单同步字段成功!";
                                        }
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "更新订单头同步字段失败!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        if (dt.TableName == "ORDER_ITEM" && orderIds.Count > 0)
                        {
                            // Items are flagged in one statement by the matched header ids,
                            // without comparing item stamps.
                            StringBuilder sb = new StringBuilder();
                            StringBuilder sbList = new StringBuilder();
                            sb.Append("UPDATE ORDER_ITEM SET IS_SYNC = 1 WHERE ORDER_ID IN (");

                            foreach (string str in orderIds)
                            {
                                if (sbList.Length > 0)
                                    sbList.Append(", '" + str.Replace("'", "''") + "'");
                                else
                                    sbList.Append("'" + str.Replace("'", "''") + "'");
                            }

                            sb.Append(sbList);
                            sb.Append(")");

                            int i = db.update(sb.ToString());
                            // At least one item row must change. If none of the listed orders has
                            // local item rows, the result is "F".
                            if (i > 0)
                            {
                                rbm.flag = "S";
                                rbm.msg = "更新订单同步字段成功!";
                            }
                            else
                            {
                                rbm.flag = "F";
                                rbm.msg = "更新订单行同步字段失败!";
                                return rbm;
                            }
                        }

                        if (dt.TableName == "PAYMENT")
                        {
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // Clearing here is what makes ORDER_ITEM depend on coming before
                                // PAYMENT. After this point, orderIds holds payment ids only.
                                orderIds.Clear();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    string id = dr["PAYMENT_ID"].ToString();
                                    string sql = "SELECT LAST_UPDATED_STAMP FROM PAYMENT WHERE PAYMENT_ID = @paymentId";
                                    string sqlU = "UPDATE PAYMENT SET IS_SYNC = 1 WHERE PAYMENT_ID = @paymentId";
                                    Dictionary<string, object> ke = new Dictionary<string, object>();
                                    ke.Add("paymentId", id);
                                    DataRow ar = db.GetDataRow(sql, ke);
                                    // Payments follow the same stamp rule as headers. A payment
                                    // changed after upload is neither flagged nor collected for
                                    // the MIYA_PAYMENT step.
                                    if (DateTime.Compare(Convert.ToDateTime(ar["LAST_UPDATED_STAMP"]), Convert.ToDateTime(dr["LAST_UPDATED_STAMP"])) == 0)
                                    {
                                        int i = db.update(sqlU, ke);
                                        orderIds.Add(id);
                                        if (i == 1)
                                        {
                                            rbm.flag = "S";
                                            rbm.msg = "更新订单同步字段成功!";
                                        }
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "更新支付同步字段失败!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }
                        if (dt.TableName == "MIYA_PAYMENT" && orderIds.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            StringBuilder sbList = new StringBuilder();
                            sb.Append("UPDATE MIYA_PAYMENT SET IS_SYNC = 1 WHERE PAYMENT_ID IN (");

                            // The ids here are the PAYMENT_ID values collected in the PAYMENT
                            // step, matched against MIYA_PAYMENT.PAYMENT_ID.
                            foreach (string str in orderIds)
                            {
                                if (sbList.Length > 0)
                                    sbList.Append(", '" + str.Replace("'", "''") + "'");
                                else
                                    sbList.Append("'" + str.Replace("'", "''") + "'");
                            }

                            sb.Append(sbList);
                            sb.Append(")");

                            int i = db.update(sb.ToString());
                            if (i > 0)
                            {
                                rbm.flag = "S";
                                rbm.msg = "更新订单字段成功!";
                            }
                            else
                            {
                                rbm.flag = "F";
                                rbm.msg = "更新米雅支付同步字段失败!";
                                return rbm;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The modal box shows the full exception text, including the stack trace, while
                // the returned message carries only Message.
                MessageBox.Show(e.ToString());
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新入库同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateReceiveIsSync(string uploadData)
        {
            // Flags an uploaded receiving payload. RECEIVE_HEADER rows are matched by DOC_ID and
            // UPDATED_STAMP, and RECEIVE_ITEM and RECEIVE_BOX rows are then flagged by the matched
            // header DOC_IDs. The header table must come before its children in the payload. Text
            // that JsonTools.IsJson rejects skips all work and returns the model unchanged.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                List<string> orderIds = new List<string>();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "RECEIVE_HEADER")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // DOC_ID is the key of both the header and its children,
                                        // so the collected ids can be used directly in the child
                                        // updates.
                                        string id = dr["DOC_ID"].ToString();
                                        string sql = "SELECT UPDATED_STAMP FROM RECEIVE_HEADER WHERE DOC_ID = @docId";
                                        string sqlU = "UPDATE RECEIVE_HEADER SET IS_SYNC = 1 WHERE DOC_ID = @docId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("docId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // This table's stamp column is UPDATED_STAMP, not
                                        // LAST_UPDATED_STAMP as in orders. The uploaded row must
                                        // carry the same column name for this lookup to work.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["UPDATED_STAMP"]), Convert.ToDateTime(dr["UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            orderIds.Add(id);
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更新入库同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新入库单头同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }

                            // Item and box rows share the header id list. Both must follow
                            // RECEIVE_HEADER in the payload, or they are updated against an empty
                            // or partial list.
                            if (dt.TableName == "RECEIVE_ITEM" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE RECEIVE_ITEM SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                // Any positive count counts as success, because one header may own
                                // several item rows.
                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新入库同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新入库单行同步字段失败!";
                                    return rbm;
                                }
                            }

                            // Box rows are flagged by the same header ids. Each table's own result
                            // is checked, so a header with items but no boxes gives "F" here when
                            // a RECEIVE_BOX table is present.
                            if (dt.TableName == "RECEIVE_BOX" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE RECEIVE_BOX SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新入库单同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新入库单箱号同步字段失败!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike the order and delivery methods, this catch shows no message box. The
                // error reaches the caller only through the returned model.
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新出库单同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateDeliveryIsSync(string uploadData)
        {
            // Flags an uploaded delivery payload. DELIVERY_HEADER rows are matched by DOC_ID with
            // an unchanged UPDATED_STAMP, and DELIVERY_ITEM and DELIVERY_BOX rows are then flagged
            // by those header ids. The steps follow the same order rules as updateReceiveIsSync.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                List<string> orderIds = new List<string>();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "DELIVERY_HEADER")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        string id = dr["DOC_ID"].ToString();
                                        string sql = "SELECT UPDATED_STAMP FROM DELIVERY_HEADER WHERE DOC_ID = @docId";
                                        string sqlU = "UPDATE DELIVERY_HEADER SET IS_SYNC = 1 WHERE DOC_ID = @docId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("docId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // A header edited locally since upload has a newer stamp.
                                        // It is skipped, left unflagged for the next upload, and
                                        // its children are not flagged either.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["UPDATED_STAMP"]), Convert.ToDateTime(dr["UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            orderIds.Add(id);
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更新出库单同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新出库单头同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }

                            // Items are flagged in bulk by the matched header DOC_IDs. The header
                            // table must precede this one in the payload.
                            if (dt.TableName == "DELIVERY_ITEM" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE DELIVERY_ITEM SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新出库单同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新出库单行同步字段失败!";
                                    return rbm;
                                }
                            }

                            // Box rows use the same collected DOC_IDs. At least one box row must
                            // change, or the result is "F".
                            if (dt.TableName == "DELIVERY_BOX" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE DELIVERY_BOX SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新出库单同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新出库箱号同步字段失败!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Shows the full exception text in a modal message box before returning "F" with
                // the short message.
                MessageBox.Show(e.ToString());
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新库存转移同是字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateInvenTranIsSync(string uploadData)
        {
            // Flags uploaded INVENTORY_TRANSFER rows one at a time by INVENTORY_TRANSFER_ID. Each
            // row is flagged only when its local UPDATED_STAMP equals the uploaded one. There are
            // no child tables, so no id list is kept. Other tables in the payload are ignored.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "INVENTORY_TRANSFER")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The uploaded rows also carry the added "id" and
                                        // productStoreId columns. Only INVENTORY_TRANSFER_ID and
                                        // UPDATED_STAMP are read here.
                                        string id = dr["INVENTORY_TRANSFER_ID"].ToString();
                                        string sql = "SELECT UPDATED_STAMP FROM INVENTORY_TRANSFER WHERE INVENTORY_TRANSFER_ID = @invenTranId";
                                        string sqlU = "UPDATE INVENTORY_TRANSFER SET IS_SYNC = 1 WHERE INVENTORY_TRANSFER_ID = @invenTranId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("invenTranId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // Rows changed locally after upload are skipped without
                                        // any effect on the result, so they are sent again next
                                        // time.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["UPDATED_STAMP"]), Convert.ToDateTime(dr["UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            // Exactly one row must change per transfer id. Any
                                            // other count stops the loop with "F".
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更库存转移同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新库存转移同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Shows the full exception text in a modal message box.
                MessageBox.Show(e.ToString());
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新退货同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateReturnIsSync(string uploadData)
        {
            // Flags an uploaded return payload. RETURN_ORDER_HEAD rows are matched by DOC_ID with
            // an unchanged LAST_UPDATED_STAMP, and RETURN_ORDER_ITEM and REFUND_ORDER rows are
            // then flagged by the matched DOC_IDs. The header table must come first in the
            // payload.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                List<string> orderIds = new List<string>();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "RETURN_ORDER_HEAD")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        string id = dr["DOC_ID"].ToString();
                                        string sql = "SELECT LAST_UPDATED_STAMP FROM RETURN_ORDER_HEAD WHERE DOC_ID = @docId";
                                        string sqlU = "UPDATE RETURN_ORDER_HEAD SET IS_SYNC = 1 WHERE DOC_ID = @docId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("docId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // Returns use LAST_UPDATED_STAMP, as orders do, unlike the
                                        // receiving and delivery tables. The uploaded JSON must
                                        // carry that exact column.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["LAST_UPDATED_STAMP"]), Convert.ToDateTime(dr["LAST_UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            orderIds.Add(id);
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更新退货单同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新退货单头同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }

                            // Return lines are flagged by header DOC_ID in one statement. At least
                            // one row must change.
                            if (dt.TableName == "RETURN_ORDER_ITEM" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE RETURN_ORDER_ITEM SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新退货单同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新退货单行同步字段失败!";
                                    return rbm;
                                }
                            }

                            // Refund rows are tied to the return by the same DOC_ID. A return
                            // without refund rows gives "F" whenever the payload includes a
                            // REFUND_ORDER table.
                            if (dt.TableName == "REFUND_ORDER" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE REFUND_ORDER SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新退货单同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新退款单同步字段失败!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Shows the full exception text in a modal message box.
                MessageBox.Show(e.ToString());
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新出库指令同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateDeliCommIsSync(string uploadData)
        {
            // Flags an uploaded delivery-command payload. DELIVERY_COMMAND_HEADER rows are matched
            // by DOC_ID with an unchanged UPDATED_STAMP, and DELIVERY_COMMAND_ITEM rows are then
            // flagged by those ids. There is no box table for this document.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                List<string> orderIds = new List<string>();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "DELIVERY_COMMAND_HEADER")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        string id = dr["DOC_ID"].ToString();
                                        string sql = "SELECT UPDATED_STAMP FROM DELIVERY_COMMAND_HEADER WHERE DOC_ID = @docId";
                                        string sqlU = "UPDATE DELIVERY_COMMAND_HEADER SET IS_SYNC = 1 WHERE DOC_ID = @docId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("docId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // Headers changed locally since upload are skipped and
                                        // their ids are not collected, so their items also stay
                                        // unflagged.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["UPDATED_STAMP"]), Convert.ToDateTime(dr["UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            orderIds.Add(id);
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更新出库指令同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新出库指令单头同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }

                            // Items are flagged in bulk by the collected DOC_IDs. The header table
                            // must precede this one in the payload.
                            if (dt.TableName == "DELIVERY_COMMAND_ITEM" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE DELIVERY_COMMAND_ITEM SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新出库指令同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新出库指令单头同步字段失败!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // No message box here. The error reaches the caller only through the returned
                // model.
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 更新入库指令同步字段
        /// </summary>
        /// <param name="uploadData"></param>
        /// <returns></returns>
        public static ReturnBaseModel updateReceiCommIsSync(string uploadData)
        {
            // Flags an uploaded receiving-command payload. RECEIVE_COMMAND_HEADER rows are matched
            // by DOC_ID with an unchanged UPDATED_STAMP, then RECEIVE_COMMAND_ITEM and
            // RECEIVE_COMMAND_BOX rows are flagged by those ids. Each child table must follow the
            // header in the payload.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                List<string> orderIds = new List<string>();
                if (JsonTools.IsJson(uploadData))
                {
                    DataSet ds = JsonConvert.DeserializeObject<DataSet>(uploadData);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataTable dt in ds.Tables)
                        {
                            if (dt.TableName == "RECEIVE_COMMAND_HEADER")
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        string id = dr["DOC_ID"].ToString();
                                        string sql = "SELECT UPDATED_STAMP FROM RECEIVE_COMMAND_HEADER WHERE DOC_ID = @docId";
                                        string sqlU = "UPDATE RECEIVE_COMMAND_HEADER SET IS_SYNC = 1 WHERE DOC_ID = @docId";
                                        Dictionary<string, object> keyValue = new Dictionary<string, object>();
                                        keyValue.Add("docId", id);
                                        DataRow ar = db.GetDataRow(sql, keyValue);
                                        // The stamp comparison decides both the header flag and
                                        // whether the id reaches the child updates.
                                        if (DateTime.Compare(Convert.ToDateTime(ar["UPDATED_STAMP"]), Convert.ToDateTime(dr["UPDATED_STAMP"])) == 0)
                                        {
                                            int i = db.update(sqlU, keyValue);
                                            orderIds.Add(id);
                                            if (i == 1)
                                            {
                                                rbm.flag = "S";
                                                rbm.msg = "更新入库指令同步字段成功!";
                                            }
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "更新入库指令单头同步字段失败!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                            }

                            // Item rows are flagged by the header ids collected above. At least
                            // one row must change.
                            if (dt.TableName == "RECEIVE_COMMAND_ITEM" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE RECEIVE_COMMAND_ITEM SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新入库指令同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新入库指令单行同步字段失败!";
                                    return rbm;
                                }
                            }
                            // Box rows use the same id list and are checked separately, so an
                            // empty match here gives "F" after the items were already flagged.
                            if (dt.TableName == "RECEIVE_COMMAND_BOX" && orderIds.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbList = new StringBuilder();
                                sb.Append("UPDATE RECEIVE_COMMAND_BOX SET IS_SYNC = 1 WHERE DOC_ID IN (");

                                foreach (string str in orderIds)
                                {
                                    if (sbList.Length > 0)
                                        sbList.Append(", '" + str.Replace("'", "''") + "'");
                                    else
                                        sbList.Append("'" + str.Replace("'", "''") + "'");
                                }

                                sb.Append(sbList);
                                sb.Append(")");

                                int i = db.update(sb.ToString());
                                if (i > 0)
                                {
                                    rbm.flag = "S";
                                    rbm.msg = "更新出库指令同步字段成功!";
                                }
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "更新入库指令箱号同步字段失败!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // No message box here. The caller gets "F" and the exception message.
                rbm.flag = "F";
                rbm.msg = e.Message;
            }
            return rbm;
        }

        /// <summary>
        /// 将DataSet转成Json
        /// </summary>
        /// <param name="dataSet"></param>
        /// <returns></returns>
        public static string datasetToJson(DataSet dataSet)
        {
            // Json.NET writes a DataSet as one JSON object with a property per table name, each
            // holding an array of row objects keyed by column name, e.g.
            // {"ORDER_HEADER":[{"ORDER_ID":"O1",...}]}. The update methods read back exactly this
            // shape with DeserializeObject<DataSet>, which is why tables are named before
            // serialising.
            return JsonConvert.SerializeObject(dataSet);
        }

        /// <summary>
        /// 插入商品主数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertProductData(DataSet ds)
        {
            // Upserts downloaded PRODUCT, PRODUCT_ASSOC, PRODUCT_CATEGORY and CATEGORY_PRODUCT_REF
            // rows, and ignores other tables. For each row, the existing local row is updated
            // through DbBLL.DataUpdate or a new one is inserted. The first failing row returns "F"
            // at once, and the rows written before it stay. flag otherwise reflects the last row
            // handled.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataTable dst in ds.Tables)
                    {
                        if (dst.TableName == "PRODUCT")
                        {
                            // All local product ids are loaded once per table, and the list is not
                            // refreshed after an insert. A product id that occurs twice in one
                            // payload therefore takes the insert path both times.
                            string sql = "SELECT PRODUCT_ID FROM PRODUCT";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["PRODUCT_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    // Starts as an empty array. DataConvert replaces it with the
                                    // parameters for the generated insert statement.
                                    SqlParameter[] sqlParam = { };
                                    SyncProductModel pm = new SyncProductModel();
                                    //产品Id
                                    pm.PRODUCT_ID = dr["productId"].ToString() == null ? "" : dr["productId"].ToString();
                                    //产品条码
                                    pm.PRODUCT_BARCODE = dr["productBarCode"].ToString() == null ? "" : dr["productBarCode"].ToString();
                                    //是否允许超卖（Y/N）
                                    pm.IS_OVER_SALE = dr["isOverSale"].ToString() == null ? "" : dr["isOverSale"].ToString();
                                    //产品名称
                                    pm.PRODUCT_NAME = dr["productName"].ToString() == null ? "" : dr["productName"].ToString();
                                    //商品类型
                                    pm.PRODUCT_TYPE_ID = dr["productTypeId"].ToString() == null ? "" : dr["productTypeId"].ToString();
                                    //是否需要库存（Y/N）
                                    pm.REQUIRE_INVENTORY = dr["requireInventory"].ToString() == null ? "" : dr["requireInventory"].ToString();
                                    //产品价格
                                    pm.SALE_PRICE = Convert.ToDecimal(dr["productPrice"]);
                                    //销售单位
                                    pm.SALE_UNIT = dr["saleUnit"].ToString() == null ? "" : dr["saleUnit"].ToString();
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    // Stamps arrive as milliseconds since the Unix epoch.
                                    // Convert.ToInt64 throws on DBNull, which sends the whole
                                    // download to the catch.
                                    Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                    // The epoch 1970-01-01 is treated as UTC and shifted to local
                                    // time before the milliseconds are added. In a UTC+8 zone
                                    // startTime is 1970-01-01 08:00, so 86400000 ms becomes
                                    // 1970-01-02 08:00 local time.
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    pm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    pm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    // The cell value is passed as an object, so LINQ's Contains
                                    // compares it with each stored id using object equality. The
                                    // row counts as existing only when the cell holds a string
                                    // equal to a local PRODUCT_ID.
                                    if (list.Contains(dr["productId"]))
                                    {
                                        // The key goes into a WHERE fragment with quotes doubled.
                                        // A product id O'B becomes PRODUCT_ID = 'O''B'.
                                        string sql2 = "PRODUCT_ID = '" + dr["productId"].ToString().Replace("'", "''") + "'";
                                        // On this path only the bool that DataUpdate returns is
                                        // checked. On the insert path the statement must report
                                        // exactly one affected row.
                                        bool b = DbBLL.DataUpdate<SyncProductModel>(pm, out sqlUpdateStr, "PRODUCT", sql2);
                                        if (b)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        bool b = DbBLL.DataConvert<SyncProductModel>(pm, out sqlInsertStr, out sqlParam, "PRODUCT");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        // Associations have no single id, so each row is looked up with its own
                        // query on PRODUCT_ID and PRODUCT_ID_TO. A row found by that query means
                        // update, none means insert.
                        if (dst.TableName == "PRODUCT_ASSOC")
                        {
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    // Both key values have their quotes doubled before they are
                                    // placed in the query text.
                                    string sqlF = "SELECT * FROM PRODUCT_ASSOC WHERE PRODUCT_ID ='" + dr["productId"].ToString().Replace("'", "''") + "' AND PRODUCT_ID_TO = '" + dr["productIdTo"].ToString().Replace("'", "''") + "'";
                                    DataRow flag = db.GetDataRow(sqlF);
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    ProductAssocModel pam = new ProductAssocModel();
                                    //产品ID
                                    pam.PRODUCT_ID = dr["productId"].ToString();
                                    //产品关联类型
                                    pam.PRODUCT_ASSOC_TYPE_ID = dr["productAssocTypeId"].ToString();
                                    //产品ID(关联到的产品ID)
                                    pam.PRODUCT_ID_TO = dr["productIdTo"].ToString();
                                    //数量
                                    pam.QUANTITY = Convert.ToDecimal(dr["quantity"].ToString());
                                    //报废因子
                                    pam.SCRAP_FACTOR = Convert.ToInt32(dr["scrapFactor"].ToString());
                                    //序号
                                    pam.SEQUENCE_NUM = Convert.ToInt32(dr["sequenceNum"].ToString());
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                    // fromDate uses the same millisecond-epoch encoding as the
                                    // created and updated stamps.
                                    Int64 textUpTime = Convert.ToInt64(dr["fromDate"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    pam.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    pam.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    pam.FROM_DATE = startTime.AddMilliseconds(textUpTime);
                                    if (flag != null)
                                    {
                                        string sqlF2 = "PRODUCT_ID = '" + dr["productId"].ToString().Replace("'", "''") + "' AND PRODUCT_ID_TO = '" + dr["productIdTo"].ToString().Replace("'", "''") + "'";
                                        Boolean b = DbBLL.DataUpdate<ProductAssocModel>(pam, out sqlUpdateStr, "PRODUCT_ASSOC", sqlF2);
                                        if (b)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品关联关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        bool b = DbBLL.DataConvert<ProductAssocModel>(pam, out sqlInsertStr, out sqlParam, "PRODUCT_ASSOC");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品关联关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        // Category rows carry no stamps. Only name, type and id are copied, and
                        // existence is decided against the preloaded id list.
                        if (dst.TableName == "PRODUCT_CATEGORY")
                        {
                            string sql = "SELECT PRODUCT_CATEGORY_ID FROM PRODUCT_CATEGORY";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["PRODUCT_CATEGORY_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    ProductCategoryModel pcm = new ProductCategoryModel();
                                    //产品分类名
                                    pcm.CATEGORY_NAME = dr["categoryName"].ToString();
                                    //产品分类类型
                                    pcm.CATEGORY_TYPE = dr["categoryType"].ToString();
                                    //商品分类ID
                                    pcm.PRODUCT_CATEGORY_ID = dr["productCategoryId"].ToString();

                                    if (list.Contains(dr["productCategoryId"]))
                                    {
                                        string sql2 = "PRODUCT_CATEGORY_ID = '" + dr["productCategoryId"].ToString().Replace("'", "''") + "'";
                                        bool b = DbBLL.DataUpdate<ProductCategoryModel>(pcm, out sqlUpdateStr, "PRODUCT_CATEGORY", sql2);
                                        if (b)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品分类数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        bool b = DbBLL.DataConvert<ProductCategoryModel>(pcm, out sqlInsertStr, out sqlParam, "PRODUCT_CATEGORY");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品分类数据出错!";
                                            return rbm;
                                        }
                                    }

                                }
                            }
                        }

                        // Category membership is keyed by the product and category pair. The
                        // downloaded sequenceNum becomes PRODUCT_SEQUENCE, and Convert.ToInt32
                        // throws on DBNull.
                        if (dst.TableName == "CATEGORY_PRODUCT_REF")
                        {
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    string sqlF = "SELECT * FROM CATEGORY_PRODUCT_REF WHERE PRODUCT_ID ='" + dr["productId"].ToString().Replace("'", "''") + "' AND PRODUCT_CATEGORY_ID = '" + dr["productCategoryId"].ToString().Replace("'", "''") + "'";
                                    DataRow flag = db.GetDataRow(sqlF);
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    ProductCategoryRef pcr = new ProductCategoryRef();
                                    //产品ID
                                    pcr.PRODUCT_ID = dr["productId"].ToString();
                                    //商品分类ID
                                    pcr.PRODUCT_CATEGORY_ID = dr["productCategoryId"].ToString();
                                    //产品序号
                                    pcr.PRODUCT_SEQUENCE = Convert.ToInt32(dr["sequenceNum"]);
                                    if (flag != null)
                                    {
                                        string sqlF2 = "PRODUCT_ID = '" + dr["productId"].ToString().Replace("'", "''") + "' AND PRODUCT_CATEGORY_ID = '" + dr["productCategoryId"].ToString().Replace("'", "''") + "'";
                                        Boolean b = DbBLL.DataUpdate<ProductCategoryRef>(pcr, out sqlUpdateStr, "CATEGORY_PRODUCT_REF", sqlF2);
                                        if (b)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品分类关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        Boolean b = DbBLL.DataConvert<ProductCategoryRef>(pcr, out sqlInsertStr, out sqlParam, "CATEGORY_PRODUCT_REF");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载商品分类关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message holds the full exception text, including the stack trace, not just
                // Message.
                rbm.flag = "F";
                rbm.msg = e.ToString();
                return rbm;
            }
            // Reached only when every table finished. The success message is set here, while flag
            // keeps the value from the last row, and stays unset by this method when no rows were
            // handled.
            rbm.msg = "下载商品主数据成功!";
            return rbm;
        }

        /// <summary>
        /// 插入门店设置数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertStoreSetting(DataSet ds)
        {
            // Upserts downloaded PARTY, PRODUCT_STORE_PAYMMENT_SETTING, PRODUCT_STORE,
            // PRODUCT_STORE_ROLE, PRODUCT_STORE_FACILITY and FACILITY rows, and skips other table
            // names. As in the other downloads, the first failing row returns "F" and earlier
            // writes stay.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (ds != null && ds.Tables.Count > 0)
                {
                    for (int j = 0; j < ds.Tables.Count; j++)
                    {
                        // All case sections of a C# switch share one scope. That is why each case
                        // declares differently named locals (sql, sqlF and sqlF2; dt, dst and dt2;
                        // list, lists and list2).
                        switch (ds.Tables[j].TableName)
                        {
                            // Staff rows are keyed by PARTY_ID against the list of all local party
                            // ids, loaded once for this table.
                            case "PARTY":
                                string sql = "SELECT PARTY_ID FROM PARTY";
                                DataTable dt = db.GetDataTable(sql);
                                List<string> list = new List<string>();
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                        list.Add(dr["PARTY_ID"].ToString());
                                }
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncParty sp = new SyncParty();
                                        //当前密码
                                        sp.CURRENT_PASSWORD = dr["currentPassword"].ToString();
                                        //是否有效
                                        sp.ENABLED = dr["enabled"] != null ? dr["enabled"].ToString() : "";
                                        //人员Id
                                        sp.PARTY_ID = dr["partyId"].ToString();
                                        //人员分类Id
                                        sp.PARTY_TYPE_ID = dr["partyTypeId"].ToString();
                                        //用户登录Id
                                        sp.USER_LOGIN_ID = dr["userLoginId"].ToString();
                                        //创建信息
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        sp.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        sp.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        // The lookup compares the cell as an object with the
                                        // stored strings, so only a string value equal to a local
                                        // PARTY_ID selects the update path.
                                        if (list.Contains(dr["partyId"]))
                                        {
                                            string sql2 = "PARTY_ID = '" + dr["partyId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncParty>(sp, out updateSqlStr, "PARTY", sql2);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载人员数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncParty>(sp, out insertSqlStr, out sqlParam, "PARTY");
                                            int flag = db.updateData(insertSqlStr, sqlParam);
                                            if (flag == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载人员数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Payment settings are keyed by store and payment method type, and
                            // each row is checked with its own query. The table name is used
                            // exactly as spelled.
                            case "PRODUCT_STORE_PAYMMENT_SETTING":
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        string sql2 = "SELECT * FROM PRODUCT_STORE_PAYMMENT_SETTING WHERE PRODUCT_STORE_ID ='" + dr["productStoreId"].ToString().Replace("'", "''") + "' AND PAYMENT_METHOD_TYPE_ID = '" + dr["paymentMethodTypeId"].ToString().Replace("'", "''") + "'";
                                        DataRow flag = db.GetDataRow(sql2);
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncStorePay ssp = new SyncStorePay();
                                        //店铺Id
                                        ssp.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                        //支付方式Id
                                        ssp.PAYMENT_METHOD_TYPE_ID = dr["paymentMethodTypeId"].ToString();
                                        //支付服务Id
                                        ssp.PAYMENT_SERVICE_TYPE_ENUM_ID = dr["paymentServiceTypeEnumId"].ToString();
                                        //创建信息
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        ssp.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        ssp.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        // A row returned by the lookup means this store already
                                        // has the method, so the row is updated in place, filtered
                                        // by the same two keys.
                                        if (flag != null)
                                        {
                                            string sql3 = "PRODUCT_STORE_ID = '" + dr["productStoreId"].ToString().Replace("'", "''") + "' AND PAYMENT_METHOD_TYPE_ID = '" + dr["paymentMethodTypeId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncStorePay>(ssp, out updateSqlStr, "PRODUCT_STORE_PAYMMENT_SETTING", sql3);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺支付数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncStorePay>(ssp, out insertSqlStr, out sqlParam, "PRODUCT_STORE_PAYMMENT_SETTING");
                                            int i = db.updateData(insertSqlStr, sqlParam);
                                            if (i == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺支付数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                            // The list of local store ids is loaded once, before the downloaded
                            // store rows are walked.
                            case "PRODUCT_STORE":
                                string sqlF = "SELECT PRODUCT_STORE_ID FROM PRODUCT_STORE";
                                DataTable dst = db.GetDataTable(sqlF);
                                List<string> lists = new List<string>();
                                if (dst != null && dst.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dst.Rows)
                                        lists.Add(dr["PRODUCT_STORE_ID"].ToString());
                                }
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncStoreModel ssm = new SyncStoreModel();
                                        //地址
                                        ssm.ADDRESS = "";
                                        //拥有者Id
                                        ssm.OWNER_PARTY_ID = dr["ownerPartyId"].ToString();
                                        //店铺Id
                                        ssm.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                        //店铺名称
                                        ssm.STORE_NAME = dr["storeName"].ToString();
                                        //店铺当前状态
                                        ssm.STORE_STATUS_ID = dr["storeStatusId"].ToString();
                                        //联系电话
                                        ssm.TELEPHONE = dr["telephone"].ToString();
                                        //是否去皮
                                        ssm.IS_PEELING = dr["isPeeling"].ToString();
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        // Store rows name their update stamp "updatedStamp", not
                                        // "lastUpdatedStamp". The key must match what the payload
                                        // sends for each table.
                                        Int64 lastUpTime = Convert.ToInt64(dr["updatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        ssm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        ssm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        // Matching an existing store updates it. ADDRESS is always
                                        // written as empty, so any local address is cleared on
                                        // update.
                                        if (lists.Contains(dr["productStoreId"]))
                                        {
                                            string sql2 = "PRODUCT_STORE_ID = '" + dr["productStoreId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncStoreModel>(ssm, out updateSqlStr, "PRODUCT_STORE", sql2);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载门店数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncStoreModel>(ssm, out insertSqlStr, out sqlParam, "PRODUCT_STORE");
                                            int i = db.updateData(insertSqlStr, sqlParam);
                                            if (i == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载门店数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Store roles are looked up by PARTY_ID and ROLE_TYPE_ID only. A party
                            // holding the same role type in another store matches the existing
                            // row, which is then updated to the downloaded store id.
                            case "PRODUCT_STORE_ROLE":
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        string sql2 = "SELECT * FROM PRODUCT_STORE_ROLE WHERE PARTY_ID ='" + dr["partyId"].ToString().Replace("'", "''") + "' AND ROLE_TYPE_ID = '" + dr["roleTypeId"].ToString().Replace("'", "''") + "'";
                                        DataRow flag = db.GetDataRow(sql2);
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncProductStoreRole pr = new SyncProductStoreRole();
                                        //人员Id
                                        pr.PARTY_ID = dr["partyId"].ToString();
                                        //店铺Id
                                        pr.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                        //角色标记Id
                                        pr.ROLE_TYPE_ID = dr["roleTypeId"].ToString();
                                        //创建信息
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        pr.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        pr.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        if (flag != null)
                                        {
                                            string sql3 = "PARTY_ID = '" + dr["partyId"].ToString().Replace("'", "''") + "' AND ROLE_TYPE_ID = '" + dr["roleTypeId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncProductStoreRole>(pr, out updateSqlStr, "PRODUCT_STORE_ROLE", sql3);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺人员角色数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncProductStoreRole>(pr, out insertSqlStr, out sqlParam, "PRODUCT_STORE_ROLE");
                                            int i = db.updateData(insertSqlStr, sqlParam);
                                            if (i == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺人员角色数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Store-warehouse links are keyed by store and facility.
                            // FACILITY_SECQUENCE_ID is always written as empty, and sequenceNum is
                            // parsed as a decimal with the current culture.
                            case "PRODUCT_STORE_FACILITY":
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        string sql2 = "SELECT * FROM PRODUCT_STORE_FACILITY WHERE PRODUCT_STORE_ID ='" + dr["productStoreId"].ToString().Replace("'", "''") + "' AND FACILITY_ID = '" + dr["facilityId"].ToString().Replace("'", "''") + "'";
                                        DataRow flag = db.GetDataRow(sql2);
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncStoreFacility sf = new SyncStoreFacility();
                                        //仓库Id
                                        sf.FACILITY_ID = dr["facilityId"].ToString();
                                        //仓库位序号Id
                                        sf.FACILITY_SECQUENCE_ID = "";
                                        //店铺Id
                                        sf.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                        //排序
                                        sf.SEQUENCE_NUM = Convert.ToDecimal(dr["sequenceNum"].ToString());
                                        //创建信息
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        // Like stores, this table sends "updatedStamp" for its
                                        // update time.
                                        Int64 lastUpTime = Convert.ToInt64(dr["updatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        sf.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        sf.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        if (flag != null)
                                        {
                                            string sql3 = "PRODUCT_STORE_ID = '" + dr["productStoreId"].ToString().Replace("'", "''") + "' AND FACILITY_ID = '" + dr["facilityId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncStoreFacility>(sf, out updateSqlStr, "PRODUCT_STORE_FACILITY", sql3);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺与仓库关系数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncStoreFacility>(sf, out insertSqlStr, out sqlParam, "PRODUCT_STORE_FACILITY");
                                            int i = db.updateData(insertSqlStr, sqlParam);
                                            if (i == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载店铺与仓库关系数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                            // Warehouses are keyed by FACILITY_ID against a list of all local
                            // facility ids, loaded once for this table.
                            case "FACILITY":
                                string sqlF2 = "SELECT FACILITY_ID FROM FACILITY";
                                DataTable dt2 = db.GetDataTable(sqlF2);
                                List<string> list2 = new List<string>();
                                if (dt2 != null && dt2.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt2.Rows)
                                        list2.Add(dr["FACILITY_ID"].ToString());
                                }
                                if (ds.Tables[j] != null && ds.Tables[j].Rows.Count > 0)
                                {
                                    foreach (DataRow dr in ds.Tables[j].Rows)
                                    {
                                        String insertSqlStr = null;
                                        String updateSqlStr = null;
                                        SqlParameter[] sqlParam = { };
                                        SyncFacilityModel sfm = new SyncFacilityModel();
                                        //仓库Id
                                        sfm.FACILITY_ID = dr["facilityId"].ToString();
                                        //仓库名
                                        sfm.FACILITY_NAME = dr["facilityName"].ToString();
                                        //仓库类型Id
                                        sfm.FACILITY_TYPE_ID = dr["facilityTypeId"].ToString();
                                        //拥有者Id
                                        sfm.OWNER_PARTY_ID = dr["ownerPartyId"].ToString();
                                        //店铺Id
                                        sfm.OWNER_STORE_ID = dr["ownerStoreId"].ToString();
                                        //创建信息
                                        Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                        Int64 lastUpTime = Convert.ToInt64(dr["updatedStamp"]);
                                        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                        sfm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                        sfm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                        if (list2.Contains(dr["facilityId"]))
                                        {
                                            string sql2 = "FACILITY_ID = '" + dr["facilityId"].ToString().Replace("'", "''") + "'";
                                            bool b = DbBLL.DataUpdate<SyncFacilityModel>(sfm, out updateSqlStr, "FACILITY", sql2);
                                            if (b)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载门店仓库数据出错!";
                                                return rbm;
                                            }
                                        }
                                        else
                                        {
                                            bool b = DbBLL.DataConvert<SyncFacilityModel>(sfm, out insertSqlStr, out sqlParam, "FACILITY");
                                            int i = db.updateData(insertSqlStr, sqlParam);
                                            if (i == 1)
                                                rbm.flag = "S";
                                            else
                                            {
                                                rbm.flag = "F";
                                                rbm.msg = "下载门店仓库数据出错!";
                                                return rbm;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any conversion or database exception stops the download here with "F" and the
                // exception message.
                rbm.flag = "F";
                rbm.msg = e.Message;
                return rbm;
            }
            // Set only when every table was processed without an early return.
            rbm.msg = "下载门店仓库数据成功！";
            return rbm;
        }

        /// <summary>
        /// 插入POS菜单主数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertMenuData(DataSet ds)
        {
            // Upserts downloaded MENU_POS, PRODUCT_STORE_TARE and MENU_ROLE rows and ignores other
            // tables. The first failure returns "F" and keeps the rows written before it.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataTable dst in ds.Tables)
                    {
                        if (dst.TableName == "MENU_POS")
                        {
                            string sql = "SELECT MENU_ID FROM MENU_POS";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["MENU_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncMenuPos pm = new SyncMenuPos();
                                    //菜单Id
                                    pm.MENU_ID = dr["menuId"].ToString() == null ? "" : dr["menuId"].ToString();
                                    //菜单链接类
                                    pm.MENU_CLASS = dr["menuClass"].ToString();
                                    //菜单链接dll
                                    pm.MENU_DLL = dr["menuDll"].ToString();
                                    //菜单层
                                    pm.MENU_LEVEL = Convert.ToInt32(dr["menuLevel"]);
                                    //菜单链接方法
                                    pm.MENU_METHOD = dr["menuMethod"].ToString();
                                    //菜单名称
                                    pm.MENU_NAME = dr["menuName"].ToString();
                                    //菜单图片Id
                                    pm.MENU_PIC = dr["menuPic"].ToString();
                                    //菜单快捷键
                                    pm.MENU_SHORTCUTS = dr["menuId"].ToString();
                                    //菜单序号
                                    pm.MENU_SORT = Convert.ToInt32(dr["menuSort"]);
                                    //父菜单Id
                                    pm.PARENT_MENU_ID = dr["parentMenuId"].ToString();
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    pm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    pm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    // The insert statement is built for every row before the
                                    // branch, but it is executed only when the menu id is not yet
                                    // stored locally.
                                    bool b = DbBLL.DataConvert<SyncMenuPos>(pm, out sqlInsertStr, out sqlParam, "MENU_POS");
                                    // The cell is compared as an object with the stored MENU_ID
                                    // strings, so only a matching string value takes the update
                                    // path.
                                    if (list.Contains(dr["menuId"]))
                                    {
                                        string sql2 = "MENU_ID = '" + dr["menuId"].ToString().Replace("'", "''") + "'";
                                        Boolean b2 = DbBLL.DataUpdate<SyncMenuPos>(pm, out sqlUpdateStr, "MENU_POS", sql2);
                                        if (b2)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载菜单数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载菜单数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        // Tare rows are checked and updated by PRODUCT_ID alone. A downloaded tare
                        // for a product that already has one updates that product's rows whatever
                        // their store id.
                        if (dst.TableName == "PRODUCT_STORE_TARE")
                        {
                            string sql = "SELECT PRODUCT_ID FROM PRODUCT_STORE_TARE";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["PRODUCT_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncTareModel stm = new SyncTareModel();
                                    //产品Id
                                    stm.PRODUCT_ID = dr["productId"].ToString();
                                    //店铺Id
                                    stm.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                    //去皮数量
                                    stm.QUANTITY = Convert.ToDecimal(dr["quantity"].ToString());
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["updatedStamp"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    stm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    stm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    bool b = DbBLL.DataConvert<SyncTareModel>(stm, out sqlInsertStr, out sqlParam, "PRODUCT_STORE_TARE");
                                    if (list.Contains(dr["productId"]))
                                    {
                                        string sql2 = "PRODUCT_ID = '" + dr["productId"].ToString().Replace("'", "''") + "'";
                                        Boolean b2 = DbBLL.DataUpdate<SyncTareModel>(stm, out sqlUpdateStr, "PRODUCT_STORE_TARE", sql2);
                                        if (b2)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载门店固定皮重数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载门店固定皮重数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        // Menu visibility is keyed by menu and role type, and each row is checked
                        // with its own query. The payload column is read as "isVsible", spelled as
                        // the server sends it.
                        if (dst.TableName == "MENU_ROLE")
                        {
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    string sqlF = "SELECT * FROM MENU_ROLE WHERE MENU_ID ='" + dr["menuId"].ToString().Replace("'", "''") + "' AND ROLE_TYPE_ID = '" + dr["roleTypeId"].ToString().Replace("'", "''") + "'";
                                    DataRow flag = db.GetDataRow(sqlF);
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncMenuRole smr = new SyncMenuRole();
                                    //是否可见
                                    smr.IS_VISBLE = dr["isVsible"].ToString();
                                    //菜单Id
                                    smr.MENU_ID = dr["menuId"].ToString();
                                    //人员角色标记Id
                                    smr.ROLE_TYPE_ID = dr["roleTypeId"].ToString();
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["lastUpdatedStamp"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    smr.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    smr.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    // As with menus, the insert statement is prepared for every
                                    // row and used only when the lookup returns no row.
                                    bool b = DbBLL.DataConvert<SyncMenuRole>(smr, out sqlInsertStr, out sqlParam, "MENU_ROLE");
                                    if (flag != null)
                                    {
                                        string sqlF2 = "MENU_ID = '" + dr["menuId"].ToString().Replace("'", "''") + "' AND ROLE_TYPE_ID = '" + dr["roleTypeId"].ToString().Replace("'", "''") + "'";
                                        Boolean b2 = DbBLL.DataUpdate<SyncMenuRole>(smr, out sqlUpdateStr, "MENU_ROLE", sqlF2);
                                        if (b2)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载菜单人员关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载菜单人员关系数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rbm.flag = "F";
                rbm.msg = e.Message;
                return rbm;
            }
            // Set only when all three tables finished without an early return.
            rbm.msg = "下载pos菜单主数据成功！";
            return rbm;
        }

        /// <summary>
        /// 插入门店数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertStoreData(DataSet ds)
        {
            // Upserts only PRODUCT_STORE_TARE rows, the same way as the tare branch of
            // insertMenuData, keyed by PRODUCT_ID alone. It never sets a success message, so msg
            // stays as constructed unless a failure sets it.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataTable dst in ds.Tables)
                    {
                        if (dst.TableName == "PRODUCT_STORE_TARE")
                        {
                            string sql = "SELECT PRODUCT_ID FROM PRODUCT_STORE_TARE";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["PRODUCT_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncTareModel stm = new SyncTareModel();
                                    //产品Id
                                    stm.PRODUCT_ID = dr["productId"].ToString();
                                    //店铺Id
                                    stm.PRODUCT_STORE_ID = dr["productStoreId"].ToString();
                                    //去皮数量
                                    stm.QUANTITY = Convert.ToDecimal(dr["quantity"].ToString());
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["createdStamp"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["updatedStamp"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    stm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    stm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    bool b = DbBLL.DataConvert<SyncTareModel>(stm, out sqlInsertStr, out sqlParam, "PRODUCT_STORE_TARE");
                                    // The cell is compared as an object with the stored PRODUCT_ID
                                    // strings, so only a matching string value takes the update
                                    // path.
                                    if (list.Contains(dr["productId"]))
                                    {
                                        string sql2 = "PRODUCT_ID = '" + dr["productId"].ToString().Replace("'", "''") + "'";
                                        Boolean b2 = DbBLL.DataUpdate<SyncTareModel>(stm, out sqlUpdateStr, "PRODUCT_STORE_TARE", sql2);
                                        if (b2)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载门店固定皮重数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载门店固定皮重数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rbm.flag = "F";
                rbm.msg = e.Message;
                return rbm;
            }
            // Returns the flag left by the last row. With no PRODUCT_STORE_TARE table or no rows,
            // nothing here has set it.
            return rbm;
        }

        /// <summary>
        /// 插入出库指令相关数据
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertDeliCommData(DataSet ds)
        {
            // Upserts downloaded DELIVERY_COMMAND_HEADER and DELIVERY_COMMAND_ITEM rows. This
            // payload's column names are the table's own column names with the first letter
            // lowercased, e.g. dOC_ID. The first failure returns "F" and keeps the rows written
            // before it.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataTable dst in ds.Tables)
                    {
                        if (dst.TableName == "DELIVERY_COMMAND_HEADER")
                        {
                            string sql = "SELECT DOC_ID FROM DELIVERY_COMMAND_HEADER";
                            DataTable dt = db.GetDataTable(sql);
                            List<string> list = new List<string>();
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                    list.Add(dr["DOC_ID"].ToString());
                            }
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncDeliCommHeader stm = new SyncDeliCommHeader();
                                    //总价格
                                    stm.AMOUNT = Convert.ToDecimal(dr["aMOUNT"].ToString());
                                    //单据Id
                                    stm.DOC_ID = dr["dOC_ID"].ToString();
                                    //单据状态
                                    stm.DOC_STATUS = dr["dOC_STATUS"].ToString();
                                    //是否同步
                                    stm.IS_SYNC = dr["iS_SYNC"].ToString();
                                    //单据移动类型
                                    stm.MOVEMENT_TYPE_ID = dr["mOVEMENT_TYPE_ID"].ToString();
                                    //打印次数
                                    stm.PRINT_NUM = Convert.ToDecimal(dr["pRINT_NUM"].ToString());
                                    //发起店铺Id
                                    stm.PRODUCT_STORE_ID = dr["pRODUCT_STORE_ID"].ToString();
                                    //目标店铺Id
                                    stm.PRODUCT_STORE_ID_TO = dr["pRODUCT_STORE_ID_TO"].ToString();
                                    //是否退货
                                    stm.STATUS = dr["sTATUS"].ToString();
                                    //最后更新人
                                    stm.UPDATE_USER_ID = dr["uPDATE_USER_ID"].ToString();
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["cREATED_STAMP"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["uPDATED_STAMP"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    stm.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    stm.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    // Headers are matched by DOC_ID against the list of local
                                    // document ids, loaded once for this table.
                                    if (list.Contains(dr["dOC_ID"]))
                                    {
                                        string sql2 = "DOC_ID = '" + dr["dOC_ID"].ToString().Replace("'", "''") + "'";
                                        Boolean b2 = DbBLL.DataUpdate<SyncDeliCommHeader>(stm, out sqlUpdateStr, "DELIVERY_COMMAND_HEADER", sql2);
                                        if (b2)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载出库指令数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        bool b = DbBLL.DataConvert<SyncDeliCommHeader>(stm, out sqlInsertStr, out sqlParam, "DELIVERY_COMMAND_HEADER");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载出库指令数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }

                        // Command lines are keyed by DOC_ID and LINE_NO, and each row is checked
                        // with its own query. LINE_NO is compared as quoted text built from the
                        // downloaded value.
                        if (dst.TableName == "DELIVERY_COMMAND_ITEM")
                        {
                            if (dst != null && dst.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dst.Rows)
                                {
                                    string sqlF = "SELECT * FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID ='" + dr["dOC_ID"].ToString().Replace("'", "''") + "' AND LINE_NO = '" + dr["lINE_NO"].ToString().Replace("'", "''") + "'";
                                    DataRow flag = db.GetDataRow(sqlF);
                                    String sqlInsertStr = null;
                                    String sqlUpdateStr = null;
                                    SqlParameter[] sqlParam = { };
                                    SyncDeliCommItem sdci = new SyncDeliCommItem();
                                    // BASE_LINE_NO is parsed as an Int32 from its string form,
                                    // while LINE_NO below is parsed as a decimal.
                                    sdci.BASE_LINE_NO = Convert.ToInt32(dr["bASE_LINE_NO"].ToString());
                                    //交货数量
                                    sdci.DELIVERY_QUANTITY = Convert.ToDecimal(dr["dELIVERY_QUANTITY"].ToString());
                                    //单据Id
                                    sdci.DOC_ID = dr["dOC_ID"].ToString();
                                    //仓库Id
                                    sdci.FACILITY_ID = dr["fACILITY_ID"].ToString();
                                    //目标仓库Id
                                    sdci.FACILITY_ID_TO = "";
                                    //行序
                                    sdci.LINE_NO = Convert.ToDecimal(dr["lINE_NO"].ToString());
                                    //次要数量
                                    sdci.MINOR_QUANTITY = Convert.ToDecimal(dr["mINOR_QUANTITY"].ToString());
                                    //单价
                                    sdci.PRICE = Convert.ToDecimal(dr["pRICE"].ToString());
                                    //商品Id
                                    sdci.PRODUCT_ID = dr["pRODUCT_ID"].ToString();
                                    //数量
                                    sdci.QUANTITY = Convert.ToDecimal(dr["qUANTITY"].ToString());
                                    //创建信息
                                    Int64 createTime = Convert.ToInt64(dr["cREATED_STAMP"]);
                                    Int64 lastUpTime = Convert.ToInt64(dr["uPDATED_STAMP"]);
                                    DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                                    sdci.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                                    sdci.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                                    if (flag != null)
                                    {
                                        string sqlF2 = "DOC_ID = '" + dr["dOC_ID"].ToString().Replace("'", "''") + "' AND LINE_NO = '" + dr["lINE_NO"].ToString().Replace("'", "''") + "'";
                                        Boolean b = DbBLL.DataUpdate<SyncDeliCommItem>(sdci, out sqlUpdateStr, "DELIVERY_COMMAND_ITEM", sqlF2);
                                        if (b)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载出库指令明细数据出错!";
                                            return rbm;
                                        }
                                    }
                                    else
                                    {
                                        bool b = DbBLL.DataConvert<SyncDeliCommItem>(sdci, out sqlInsertStr, out sqlParam, "DELIVERY_COMMAND_ITEM");
                                        int i = db.updateData(sqlInsertStr, sqlParam);
                                        if (i == 1)
                                            rbm.flag = "S";
                                        else
                                        {
                                            rbm.flag = "F";
                                            rbm.msg = "下载出库指令明细数据出错!";
                                            return rbm;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rbm.flag = "F";
                rbm.msg = e.Message;
                return rbm;
            }
            // Set only when both tables finished without an early return.
            rbm.msg = "下载出库指令相关数据成功！";
            return rbm;
        }
        /// <summary>
        /// 插入库存转移数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static ReturnBaseModel insertInvenTranData(DataTable dt)
        {
            // Upserts a single downloaded table of INVENTORY_TRANSFER rows, keyed by
            // INVENTORY_TRANSFER_ID. A table with any other name writes nothing, yet still reaches
            // the success message. A null table throws on the TableName access and returns "F"
            // from the catch.
            ReturnBaseModel rbm = new ReturnBaseModel();
            try
            {
                DataBase db = new DataBase();
                if (dt.TableName == "INVENTORY_TRANSFER")
                {
                    // All local transfer ids are loaded once. A transfer id repeated in the same
                    // payload takes the insert path each time, because the list is not refreshed.
                    string sql = "SELECT INVENTORY_TRANSFER_ID FROM INVENTORY_TRANSFER";
                    DataTable dt2 = db.GetDataTable(sql);
                    List<string> list = new List<string>();
                    if (dt2 != null && dt2.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt2.Rows)
                            list.Add(dr["INVENTORY_TRANSFER_ID"].ToString());
                    }
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            String sqlInsertStr = null;
                            String sqlUpdateStr = null;
                            SqlParameter[] sqlParam = { };
                            SyncInvenTran sit = new SyncInvenTran();
                            //出库指令Id
                            sit.BASE_ENTRY = dr["bASE_ENTRY"].ToString();
                            //仓库Id
                            sit.FACILITY_ID = dr["fACILITY_ID"].ToString();
                            //清仓表主键
                            sit.INVENTORY_TRANSFER_ID = dr["iNVENTORY_TRANSFER_ID"].ToString();
                            //实际量
                            sit.ONHAND = Convert.ToDecimal(dr["oNHAND"].ToString());
                            //商品Id
                            sit.PRODUCT_ID = dr["pRODUCT_ID"].ToString();
                            //店铺Id
                            sit.PRODUCT_STORE_ID = dr["pRODUCT_STORE_ID"].ToString();
                            //承诺量
                            sit.PROMISE = Convert.ToDecimal(dr["pROMISE"].ToString());
                            //更新人
                            sit.UPDATE_USER_ID = dr["uPDATE_USER_ID"].ToString();
                            //是否同步
                            sit.IS_SYNC = dr["iS_SYNC"].ToString();
                            //创建信息
                            Int64 createTime = Convert.ToInt64(dr["cREATED_STAMP"]);
                            Int64 lastUpTime = Convert.ToInt64(dr["uPDATED_STAMP"]);
                            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                            sit.CREATED_STAMP = startTime.AddMilliseconds(createTime);
                            sit.UPDATED_STAMP = startTime.AddMilliseconds(lastUpTime);
                            // The cell is compared as an object with the stored id strings, so
                            // only a matching string value takes the update path.
                            if (list.Contains(dr["iNVENTORY_TRANSFER_ID"]))
                            {
                                string sql2 = "INVENTORY_TRANSFER_ID = '" + dr["iNVENTORY_TRANSFER_ID"].ToString().Replace("'", "''") + "'";
                                bool b = DbBLL.DataUpdate<SyncInvenTran>(sit, out sqlUpdateStr, "INVENTORY_TRANSFER", sql2);
                                if (b)
                                    rbm.flag = "S";
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "下载库存转移数据出错!";
                                    return rbm;
                                }
                            }
                            else
                            {
                                bool b = DbBLL.DataConvert<SyncInvenTran>(sit, out sqlInsertStr, out sqlParam, "INVENTORY_TRANSFER");
                                int i = db.updateData(sqlInsertStr, sqlParam);
                                if (i == 1)
                                    rbm.flag = "S";
                                else
                                {
                                    rbm.flag = "F";
                                    rbm.msg = "下载库存转移数据出错!";
                                    return rbm;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rbm.flag = "F";
                rbm.msg = e.Message;
                return rbm;
            }
            // Reached after the loop or when the table name did not match. flag keeps the value of
            // the last row, if any row was handled.
            rbm.msg = "下载库存转移数据成功！";
            return rbm;
        }
    }

}
