/*
 * Saves point-of-sale records to the local SQL Server database and answers lookups against it,
 * using the DataBase helper for connections and statements. Every write follows one pattern. A
 * public method validates its inputs, opens a connection and begins a SqlTransaction. It then
 * calls private Insert* helpers, which turn each model into an INSERT through DataConvert and
 * check the affected row count. Finally it commits or rolls back and reports a ReturnBaseModel
 * with flag "S" or "F" and a message. The helpers share the caller's connection and transaction,
 * so all rows of one sale, return or suspended order become durable together. Helpers return false
 * to ask for a rollback and rethrow exceptions. Read methods run parameterized SELECTs and hand
 * results back through ref parameters, turning exceptions into an "F" flag carrying the exception
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Reflection;
using PosCommons.Model;
using PosCommons.Model.ProductModel;
using PosCommons.Model.DistributeModel;
using PosCommons.NetWork;
using PosCommons.Database;
using System.Windows.Forms;
using NLog;
using PosCommons.UI;
using PosCommons.Model.Temp;

namespace PosCommons.Database.DAL
{
    /// <summary>
    /// Holds no state apart from the logger, and every method creates its own DataBase helper, so
    /// one instance can serve many calls in turn. A method that takes a SqlTransaction and a
    /// SqlConnection must get a transaction begun on that same connection. Every public method in
    /// this class that owns a transaction passes the pair together to the helpers it calls.
    /// </summary>
    public class DbDAL
    {
        /// <summary>
        /// Shared by all methods. It records exceptions in the insert helpers and in a few public
        /// methods before they are rethrown or turned into an F result.
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();
        #region 订单数据保存
        /// <summary>
        /// 保存订单数据
        /// </summary>
        /// <param name="header">订单头</param>
        /// <param name="items">订单明细</param>
        /// <param name="orderDiscount">订单折扣</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">连接对象</param>
        /// <returns></returns>
        private bool InsertOrderData(OrderHeaderModel header, List<OrderItemModel> items, List<OrderDiscout> orderDiscount, SqlTransaction tran, SqlConnection conn)
        {
            // Writes one sale inside the caller's transaction: the header first, then each item,
            // then each discount. It stops at the first statement that does not affect exactly one
            // row. A false result leaves the earlier rows inside the still-open transaction, so
            // the caller must roll back, as SaleDataInsert2 does. Both lists are enumerated
            // directly, so they must be non-null, although either may be empty.
            try
            {
                DataBase db = new DataBase();

                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                // DataConvert fills sql and paras with an INSERT that covers only the header
                // properties whose value is not null. The same two variables are then reused for
                // every statement in this method.
                bool flag = DataConvert<OrderHeaderModel>(header, ref sql, ref paras, "ORDER_HEADER");
                int result = db.updateData(sql, paras, conn, tran);
                // A single-row INSERT is expected to report exactly one affected row. Any other
                // count returns a plain false without a log entry; the caller supplies the
                // user-facing message.
                if (result != 1)
                {
                    return false;
                }

                //订单明细
                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<OrderItemModel>(item, ref sql, ref paras, "ORDER_ITEM");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti != 1)
                    {
                        return false;
                    }
                }


                //订单折扣
                sql = null;
                paras = null;
                foreach (var item in orderDiscount)
                {
                    bool isflag = DataConvert<OrderDiscout>(item, ref sql, ref paras, "ORDER_DISCOUNT");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti != 1)
                    {
                        return false;
                    }
                }


            }
            catch (Exception e)
            {
                // The exception is logged here and rethrown so that the owning public method can
                // roll back and put the message into its F result.
                logger.Error("DbDAL InsertOrderData exception:" + e.Message);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Inserts the reservation header of a sale into RESERVE_ORDER_HEADER through the caller's
        /// transaction; it writes no item rows. SaleDataInsert2 calls it only when a reservation
        /// model is supplied, and only after the order and payment rows have succeeded.
        /// </summary>
        private bool InsertPreOrderData(ReserveOrderHeaderModel reserveOrderHeaderModel, SqlTransaction tran, SqlConnection conn)
        {
            try
            {
                DataBase db = new DataBase();

                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                bool flag = DataConvert<ReserveOrderHeaderModel>(reserveOrderHeaderModel, ref sql, ref paras, "RESERVE_ORDER_HEADER");
                int result = db.updateData(sql, paras, conn, tran);
                if (result != 1)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertOrderData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 退单数据保存
        /// <summary>
        /// 退单数据保存
        /// </summary>
        /// <param name="header">退单头</param>
        /// <param name="items">退单明细</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertReturnData(PosCommons.Model.ReturnModel.ReturnOrderHeadModel header, List<PosCommons.Model.ReturnModel.ReturnOrderItemModel> items, List<ReturnOrderDiscout> returnOrderDiscout, List<PosCommons.Model.ReturnModel.RefundOrderModel> refundOrders, SqlTransaction tran, SqlConnection conn)
        {
            // Writes a return in this order: head, items, refund lines, then discounts, all
            // through the caller's transaction. Unlike the sale path, any positive row count is
            // accepted. The return's discounts go into the same ORDER_DISCOUNT table as sale
            // discounts. ReturnDataInsert guarantees refundOrders is non-null. The discount list
            // is also enumerated directly, so it must be non-null too, though it may be empty.
            try
            {
                DataBase db = new DataBase();

                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                bool flag = DataConvert<PosCommons.Model.ReturnModel.ReturnOrderHeadModel>(header, ref sql, ref paras, "RETURN_ORDER_HEAD");
                int result = db.updateData(sql, paras, conn, tran);
                if (result <= 0)
                {
                    return false;
                }

                //订单明细
                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<PosCommons.Model.ReturnModel.ReturnOrderItemModel>(item, ref sql, ref paras, "RETURN_ORDER_ITEM");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti <= 0)
                    {
                        return false;
                    }
                }

                sql = null;
                paras = null;
                // Refund lines record how the money goes back to the customer.
                // getCheckoutAmountByPaymentMethod and gePaymentItemById later read these rows as
                // negative amounts grouped under their STYLE.
                foreach (var item in refundOrders)
                {
                    bool isflag = DataConvert<PosCommons.Model.ReturnModel.RefundOrderModel>(item, ref sql, ref paras, "REFUND_ORDER");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti <= 0)
                    {
                        return false;
                    }
                }

                sql = null;
                paras = null;
                foreach (var item in returnOrderDiscout)
                {
                    bool isflag = DataConvert<ReturnOrderDiscout>(item, ref sql, ref paras, "ORDER_DISCOUNT");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti <= 0)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return true;
        }
        #endregion

        #region 出库单保存
        /// <summary>
        /// 出库单数据保存
        /// </summary>
        /// <param name="header">出库单头</param>
        /// <param name="items">出库单明细</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertDeliveryData(DeliveryHeaderModel header, List<DeliveryItemModel> items, SqlTransaction tran, SqlConnection conn)
        {
            // Writes a delivery header and then its items as INSERTs through the caller's
            // transaction. Each statement must affect exactly one row, and the first miss returns
            // false, which leaves the rollback to the caller.
            try
            {
                DataBase db = new DataBase();

                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                bool flag = DataConvert<DeliveryHeaderModel>(header, ref sql, ref paras, "DELIVERY_HEADER");
                int result = db.updateData(sql, paras, conn, tran);
                if (result != 1)//这里也可以使用param传值
                {
                    return false;
                }

                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<DeliveryItemModel>(item, ref sql, ref paras, "DELIVERY_ITEM");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti != 1)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertDeliveryData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 入库单保存
        /// <summary>
        /// Writes a receive header and its items through the caller's transaction, accepting any
        /// positive row count. ReturnDataInsert calls it so that the goods coming back are recorded
        /// in the same transaction as the return document.
        /// </summary>
        private bool InsertReceiveData(PosCommons.Model.ReceiveModel.ReceiveHeaderModel header, List<PosCommons.Model.ReceiveModel.ReceiveItemModel> items, SqlTransaction tran, SqlConnection conn)
        {
            try
            {
                DataBase db = new DataBase();

                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                bool flag = DataConvert<PosCommons.Model.ReceiveModel.ReceiveHeaderModel>(header, ref sql, ref paras, "RECEIVE_HEADER");
                int result = db.updateData(sql, paras, conn, tran);
                if (result <= 0)//这里也可以使用param传值
                {
                    return false;
                }

                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<PosCommons.Model.ReceiveModel.ReceiveItemModel>(item, ref sql, ref paras, "RECEIVE_ITEM");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti <= 0)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertReceiveData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 支付明细保存

        /// <summary>
        /// 支付数据保存
        /// </summary>
        /// <param name="payItems">支付明细信息</param>
        /// <param name="miyaPayItems">秒鸭支付明细</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertPayData(List<PaymentModel> payItems, List<MiyaPaymentModel> miyaPayItems, SqlTransaction tran, SqlConnection conn)
        {
            // Writes the sale's payments, then the optional MiyaPaymentModel rows, through the
            // caller's transaction. Before each insert, the PaymentModel's LINE_NO is overwritten
            // with its 1-based position in payItems. This changes the caller's objects and
            // discards any numbering they carried; for example, three payments get "1", "2" and
            // "3" in list order. payItems must be non-null; SaleDataInsert2 also ensures it is
            // non-empty.
            try
            {
                DataBase db = new DataBase();
                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                int lineNo = 0;
                foreach (var item in payItems)
                {
                    lineNo++;
                    item.LINE_NO = lineNo.ToString();

                    var paymentId = item.PAYMENT_ID;
                    var paymentMethod = item.PAYMENT_METHOD_TYPE_ID;
                    decimal maxAmount = item.MAX_AMOUNT;
                    decimal shouldAmount = item.SHOULD_AMOUNT;
                    decimal changeAmount = item.CHANGE_AMOUNT;
                    // The conversion runs after LINE_NO is set, so the generated INSERT always
                    // includes the new line number.
                    bool flag = DataConvert<PaymentModel>(item, ref sql, ref paras, "PAYMENT");
                    int result = db.updateData(sql, paras, conn, tran);
                    if (result != 1)
                    {
                        return false;
                    }
                }

                // The MiyaPaymentModel list is optional here: null or empty skips the loop. When
                // rows are present, each one must affect exactly one row, just like the regular
                // payments.
                if (miyaPayItems != null && miyaPayItems.Count > 0)
                {
                    foreach (var item in miyaPayItems)
                    {
                        bool flag = DataConvert<MiyaPaymentModel>(item, ref sql, ref paras, "MIYA_PAYMENT");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result != 1)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertPayData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 秒鸭支付数据保存

        /// <summary>
        /// Inserts only the MiyaPaymentModel rows of a return into MIYA_PAYMENT through the
        /// caller's transaction. A null or empty list returns true without touching the database,
        /// so ReturnDataInsert can pass the list for returns that have no such payments.
        /// </summary>
        private bool InsertMiyaPayData(List<MiyaPaymentModel> miyaPayItems, SqlTransaction tran, SqlConnection conn)
        {
            try
            {
                DataBase db = new DataBase();
                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };


                if (miyaPayItems != null && miyaPayItems.Count > 0)
                {
                    foreach (var item in miyaPayItems)
                    {
                        bool flag = DataConvert<MiyaPaymentModel>(item, ref sql, ref paras, "MIYA_PAYMENT");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result <= 0)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertMiyaPayData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 库存变动数据保存

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="invenTranItems">数据信息</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertInvenTranData(List<InventoryTransferModel> invenTranItems, SqlTransaction tran, SqlConnection conn)
        {
            // Keeps the id of the transfer currently being written, so the log line in the catch
            // can name the row that failed. It stays empty when the list is empty.
            string inventoryTranferId = "";

            try
            {
                DataBase db = new DataBase();
                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };
                foreach (var item in invenTranItems)
                {
                    inventoryTranferId = item.INVENTORY_TRANSFER_ID;
                    bool flag = DataConvert<InventoryTransferModel>(item, ref sql, ref paras, "INVENTORY_TRANSFER");
                    int result = db.updateData(sql, paras, conn, tran);
                    if (result <= 0)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertInvenTranData exception:inventoryTranferId = " + inventoryTranferId + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region 挂单数据保存

        /// <summary>
        /// 挂单数据保存
        /// </summary>
        /// <param name="header">挂单头信息</param>
        /// <param name="items">挂单明细</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertPauseData(PauseOrderHeader header, List<PauseOrderItemModel> items, SqlTransaction tran, SqlConnection conn)
        {
            // Writes a suspended order's header to PAUSE_ORDER and its items to PAUSE_ORDER_ITEM
            // through the caller's transaction, requiring one affected row per statement.
            // UpdatePauseData calls it only after DeletePauseData has removed the stored rows for
            // the id.
            try
            {
                DataBase db = new DataBase();
                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };

                bool flag = DataConvert<PauseOrderHeader>(header, ref sql, ref paras, "PAUSE_ORDER");
                int result = db.updateData(sql, paras, conn, tran);
                if (result != 1)
                {
                    return false;
                }

                //订单明细
                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<PauseOrderItemModel>(item, ref sql, ref paras, "PAUSE_ORDER_ITEM");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti != 1)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertPauseData exception:" + e.Message);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// 删除挂单
        /// </summary>
        /// <param name="pauseOrderId"></param>
        /// <returns></returns>
        public ReturnBaseModel DeletePauseOrder(string pauseOrderId)
        {
            // Removes a suspended order in its own transaction. A null or empty id returns F
            // before any connection is opened. Otherwise the result is S once the deletes commit,
            // or F carrying the exception message after a rollback.
            ReturnBaseModel retModel = new ReturnBaseModel();

            if (pauseOrderId == null || pauseOrderId.Length <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "挂单标识为空.";
                return retModel;
            }


            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            // BeginTransaction needs the connection returned by GetSqlConnection to be open
            // already. The using block disposes the transaction on every exit path, including the
            // early returns.
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    bool deleteFlag = DeletePauseData(pauseOrderId, tran, conn);
                    //判断所有数据是否交易成功
                    if (!deleteFlag)
                    {
                        tran.Rollback();
                        db.Close();
                        retModel.flag = "F";
                        retModel.msg = "删除数据失败.";
                        return retModel;
                    }

                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "删除成功.";

                }
                catch (Exception e)
                {
                    logger.Error("DbDAL DeletePauseOrder exception:" + e.Message);
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = e.Message;
                    return retModel;
                }
            }

            return retModel;
        }

        /// <summary>
        /// Deletes the header row and then all item rows for a suspended order inside the caller's
        /// transaction. The affected row counts are not examined, so an id with no stored rows
        /// still returns true, and only an exception signals failure, after it is logged and
        /// rethrown. It is public so that SaleDataInsert2, UpdatePauseData and DeletePauseOrder can
        /// include it in their own transactions.
        /// </summary>
        public bool DeletePauseData(string pauseOrderId, SqlTransaction tran, SqlConnection conn)
        {
            try
            {
                DataBase db = new DataBase();
                string sql = "DELETE FROM PAUSE_ORDER WHERE PAUSE_ORDER_ID = @pauseOrderId";

                SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@pauseOrderId", pauseOrderId) };
                int result = db.updateData(sql, paras, conn, tran);


                sql = "DELETE FROM PAUSE_ORDER_ITEM WHERE PAUSE_ORDER_ID = @pauseOrderId";

                SqlParameter[] parasItem = new SqlParameter[] { new SqlParameter("@pauseOrderId", pauseOrderId) };
                int resultItem = db.updateData(sql, parasItem, conn, tran);


            }
            catch (Exception e)
            {
                logger.Error("DbDAL DeletePauseData exception:" + e.Message);
                throw e;
            }

            return true;
        }
        #endregion

        #region common DAL

        /// <summary>
        /// 将实体类转换SQL Insert 语句
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="t">对象</param>
        /// <param name="sql">Sql字段</param>
        /// <param name="paras">参数集合</param>
        /// <param name="tableName">DataBase -> tableName</param>
        /// <returns></returns>
        public bool DataConvert<T>(T t, ref string sql, ref SqlParameter[] paras, string tableName)
        {
            // Builds a parameterized INSERT for tableName from the public properties of T. Each
            // property name serves as the column name and, with an @ prefix, as the parameter
            // name. Only properties whose current value is non-null are included, so null
            // reference-type fields are left to the column defaults, while value-type properties
            // are always written. The property list comes from typeof(T), not from the runtime
            // type of t, so extra properties on a derived instance are ignored.
            try
            {
                Type type = typeof(T);

                PropertyInfo[] Ps = type.GetProperties();

                StringBuilder strSql = new StringBuilder();

                // The @column and @value placeholders are replaced once both lists are built.
                // Example: a model with A = "x", B = 2 and C = null gives the columns A, B and the
                // values @A, @B, with parameters @A = "x" and @B = 2. C is left out entirely.
                strSql.Append(" INSERT INTO " + tableName + " (@column) VALUES(@value) ");
                StringBuilder strColumn = new StringBuilder();
                StringBuilder strValue = new StringBuilder();

                List<SqlParameter> paraList = new List<SqlParameter>();
                foreach (PropertyInfo P in Ps)
                {
                    //只拼有值的字段
                    if (P.GetValue(t, null) != null)
                    {
                        if (strColumn.Length > 0)
                        {
                            strColumn.Append(" ," + P.Name + " ");
                        }
                        else
                        {
                            strColumn.Append(" " + P.Name + " ");
                        }

                        if (strValue.Length > 0)
                        {
                            strValue.Append(" ,@" + P.Name + " ");
                        }
                        else
                        {
                            strValue.Append(" @" + P.Name + " ");
                        }

                        SqlParameter para = new SqlParameter();
                        para.ParameterName = "@" + P.Name;
                        para.Value = P.GetValue(t, null);
                        paraList.Add(para);
                    }
                }

                // If every property is null, both lists stay empty and the statement ends up with
                // nothing between its parentheses.
                strSql.Replace("@column", strColumn.ToString());
                strSql.Replace("@value", strValue.ToString());

                // Both outputs are assigned fresh on every call. This is why callers can reuse the
                // same sql and paras variables across loop iterations without clearing them.
                sql = strSql.ToString();
                paras = paraList.ToArray();

                return true;
            }
            catch (Exception e)
            {
                logger.Error("DataConvert" + e.Message);
                throw e;
            }
        }

        /// <summary>
        /// 将实体类转换为SQL UPDATE 语句
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="t">对象</param>
        /// <param name="sql">sql语句</param>
        /// <param name="tableName">DataBase -> tableName</param>
        /// <param name="condition">更新条件</param>
        /// <returns></returns>
        public bool DataUpdate<T>(T t, ref string sql, string tableName, string condition)
        {
            // Builds an UPDATE that sets every public property of T and runs it at once through
            // ExecuteUpdate, in its own connection and transaction rather than any caller's.
            // condition is appended after WHERE as raw SQL, and it can only refer to parameters
            // named after properties of T, because no others are added. Returns false when no row
            // was affected; exceptions propagate.
            try
            {
                Type type = typeof(T);

                PropertyInfo[] Ps = type.GetProperties();

                StringBuilder strSql = new StringBuilder();

                strSql.Append(" UPDATE " + tableName + " SET @updateValue WHERE " + condition);
                StringBuilder strValue = new StringBuilder();
                List<SqlParameter> paraList = new List<SqlParameter>();

                foreach (PropertyInfo P in Ps)
                {
                    if (strValue.Length > 0)
                        strValue.Append("," + P.Name + "=@" + P.Name);
                    else
                        strValue.Append(P.Name + "=@" + P.Name);

                    // Each value is bound as its ToString() text, with null becoming an empty
                    // string, and the database converts the text to the column type. Example: QTY
                    // = 2 is bound as @QTY = "2", and a null NOTE as @NOTE = "".
                    paraList.Add(new SqlParameter("@" + P.Name, P.GetValue(t, null)?.ToString() ?? string.Empty));
                }

                strSql.Replace("@updateValue", strValue.ToString());
                sql = strSql.ToString();
                int count = ExecuteUpdate(sql, paraList.ToArray());
                if (count <= 0)
                    return false;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将实体类转换为SQL UPDATE语句
        /// </summary>
        /// <param name="paras">sql参数</param>
        /// <param name="sql">sql语句</param>
        /// <param name="tableName">table名</param>
        /// <param name="condition">更新条件 如 PAY_ID='xxxxxxxxxxx'  即对应参数如：TT.PAY_ID =  @PAY_ID</param>
        /// <returns></returns>
        public bool DataUpdate(ref string sql, ref SqlParameter[] paras, string tableName, string condition)
        {
            // Builds only the statement text from parameters the caller has already created;
            // nothing is executed. Each parameter's name, with any leading @ removed, becomes a
            // column. The parameter in the caller's array is renamed to carry the @ prefix so it
            // matches its placeholder. Parameters used in condition are not added here. The caller
            // appends them afterwards, as updataDelivery does, and names them distinctly, such as
            // @whereOrderId, so they cannot collide with a SET column.
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append(" UPDATE " + tableName + " SET @updateValue WHERE " + condition);
                StringBuilder strValue = new StringBuilder();
                foreach (SqlParameter P in paras)
                {
                    // Example: parameters named RETURN_QUANTITY and IS_SYNC give "SET
                    // RETURN_QUANTITY=@RETURN_QUANTITY,IS_SYNC=@IS_SYNC". The two parameter
                    // objects are renamed to @RETURN_QUANTITY and @IS_SYNC.
                    string column = P.ParameterName.TrimStart('@');
                    if (strValue.Length > 0)
                    {
                        strValue.Append(",");
                    }
                    strValue.Append(column + "=@" + column);
                    P.ParameterName = "@" + column;
                }
                strSql.Replace("@updateValue", strValue.ToString());
                sql = strSql.ToString();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Runs one statement in a short-lived connection and transaction and returns the row count
        /// reported by updateData. If updateData throws, Commit is skipped, and disposing the
        /// uncommitted transaction rolls it back. The finally block closes the connection in both
        /// cases.
        /// </summary>
        private int ExecuteUpdate(string sql, SqlParameter[] paras)
        {
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            try
            {
                using (SqlTransaction tran = conn.BeginTransaction())
                {
                    int count = db.updateData(sql, paras, conn, tran);
                    tran.Commit();
                    return count;
                }
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// Runs a SELECT on a connection of its own and returns all rows as a DataTable. Because
        /// the connection is separate, it never joins a caller's transaction, even when called from
        /// inside a write path such as updataDelivery.
        /// </summary>
        private DataTable QueryDataTable(string sql, params SqlParameter[] paras)
        {
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            try
            {
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    cmd.Parameters.AddRange(paras);
                    DataTable table = new DataTable();
                    // Fill uses the connection in whatever state it finds it and leaves an open
                    // connection open, so the finally block is what closes it.
                    adapter.Fill(table);
                    return table;
                }
            }
            finally
            {
                db.Close();
            }
        }
        #endregion

        #region 数据存储

        /// <summary>
        ///存储销售数据
        /// </summary>
        /// <param name="orderHeader">订单头</param>
        /// <param name="reserveOrderHeaderModel">预约订单</param>
        /// <param name="orderItems">订单明细</param>
        /// <param name="orderDiscount">订单折扣</param>
        /// <param name="deliveryHeader">出库单头</param>
        /// <param name="deliveryItems">出库单明细</param>
        /// <param name="payItems">支付表</param>
        /// <param name="invenTranItems">库存交易信息</param>
        /// <returns></returns>
        public ReturnBaseModel SaleDataInsert2(OrderHeaderModel orderHeader, ReserveOrderHeaderModel reserveOrderHeaderModel, List<OrderItemModel> orderItems, List<OrderDiscout> orderDiscount, DeliveryHeaderModel deliveryHeader, List<DeliveryItemModel> deliveryItems, List<PaymentModel> payItems, List<MiyaPaymentModel> miyaPayList, List<InventoryTransferModel> invenTranItems, string pauseOrderId)
        {
            // Saves a completed sale in one transaction. It writes the order header, items and
            // discounts, then the payments, then removes the suspended order the sale came from,
            // and finally writes the optional reservation header. Items, delivery items, payments
            // and inventory transfers must be non-empty, or the save is refused before a
            // connection is opened. A false result from a helper, or any exception, rolls back
            // everything written so far, so an order is never committed without its payments.
            ReturnBaseModel retModel = new ReturnBaseModel();

            if (orderHeader == null)
            {
                retModel.flag = "F";
                retModel.msg = "订单头数据为空";
            }

            //校验订单明细数据
            if (orderItems == null || orderItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "订单明细数据为空.";
                return retModel;
            }


            //校验出库单数据
            if (deliveryHeader == null)
            {
                retModel.flag = "F";
                retModel.msg = "出库单头数据为空";
            }

            //校验出库单明细数据
            if (deliveryItems == null || deliveryItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "订单明细数据为空.";
                return retModel;
            }

            //校验支付表数据
            if (payItems == null || payItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "支付数据为空.";
                return retModel;
            }


            //校验库存变动数据
            if (invenTranItems == null || invenTranItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "库存变动数据为空.";
                return retModel;
            }



            // From here on, one connection and one transaction carry every write of the sale.
            // Commit is the only point at which any of it becomes durable.
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {

                    bool pauseFlag = true;
                    // All three helpers run before any flag is checked, so the payment inserts
                    // still run after a failed order insert. The rollback below discards them.
                    bool saleFlag = InsertOrderData(orderHeader, orderItems, orderDiscount, tran, conn);
                    bool payFlag = InsertPayData(payItems, miyaPayList, tran, conn);
                    // When the sale carries a suspended order id, that order's rows are deleted in
                    // the same transaction, so they disappear only if the sale commits.
                    if (!string.IsNullOrEmpty(pauseOrderId))
                        pauseFlag = DeletePauseData(pauseOrderId, tran, conn);

                    //判断订单或支付数据是否保存成功
                    if (!(saleFlag && payFlag))
                    {
                        retModel.flag = "F";
                        if (!saleFlag)
                            retModel.msg = "保存订单数据失败.";
                        else if (!payFlag)
                            retModel.msg = "保存支付数据失败.";
                        // The message reports the order failure ahead of the payment failure when
                        // both happen; the rollback undoes both either way.
                        tran.Rollback();
                        db.Close();
                        return retModel;
                    }

                    //预约订单数据的保存
                    if (reserveOrderHeaderModel != null)
                    {
                        // The reservation is written only when a model is supplied, and only after
                        // the order and payments succeeded; its failure still rolls back the whole
                        // sale.
                        bool invenFlag = InsertPreOrderData(reserveOrderHeaderModel, tran, conn);
                        if (!invenFlag)
                        {
                            retModel.flag = "F";
                            retModel.msg = "保存预定订单数据失败.";
                            tran.Rollback();
                            db.Close();
                            return retModel;
                        }
                    }

                    tran.Commit();
                    db.Close();

                    retModel.flag = "S";
                    retModel.msg = "保存成功.";

                }
                catch (Exception e)
                {
                    tran.Rollback();
                    db.Close();
                    // An exception whose message is exactly this code also shows a dialog to the
                    // user. The F result with the exception text is returned in every case.
                    if (e.Message.ToString().Equals("66666"))
                    {
                        MessageDialog.showDialog("提示信息", "库存不足!");
                    }

                    retModel.flag = "F";
                    retModel.msg = e.Message;
                    return retModel;
                }
            }

            return retModel;
        }

        /// <summary>
        /// 退货保存数据
        /// </summary>
        /// <param name="returnOrderHead"></param>
        /// <param name="returnOrderItems"></param>
        /// <param name="returnOrderDiscout"></param>
        /// <param name="refundOrders"></param>
        /// <param name="receiveHeader"></param>
        /// <param name="receiveItems"></param>
        /// <param name="inventoryTransfers"></param>
        /// <param name="miyaPayItems"></param>
        /// <param name="returnItemList"></param>
        /// <param name="payList"></param>
        /// <param name="serialNum"></param>
        /// <returns></returns>
        public ReturnBaseModel ReturnDataInsert(PosCommons.Model.ReturnModel.ReturnOrderHeadModel returnOrderHead, List<PosCommons.Model.ReturnModel.ReturnOrderItemModel> returnOrderItems, List<ReturnOrderDiscout> returnOrderDiscout, List<PosCommons.Model.ReturnModel.RefundOrderModel> refundOrders, PosCommons.Model.ReceiveModel.ReceiveHeaderModel receiveHeader, List<PosCommons.Model.ReceiveModel.ReceiveItemModel> receiveItems, List<InventoryTransferModel> inventoryTransfers, List<MiyaPaymentModel> miyaPayItems, List<PosCommons.Model.ReturnModel.ReturnItem> returnItemList, List<PayItem> payList, string serialNum)
        {
            // Saves a return against the original sale serialNum in one transaction. It writes the
            // return documents, the receive documents for the returned goods, any MiyaPaymentModel
            // rows, and the cumulative return figures on the original order through
            // updataDelivery. Return items, receive items, return item lines and payList must be
            // non-empty. refundOrders must be non-null but may be empty, and miyaPayItems may be
            // null.
            ReturnBaseModel retModel = new ReturnBaseModel();

            //退货单头
            if (returnOrderHead == null)
            {
                retModel.flag = "F";
                retModel.msg = "退货单头数据为空";
            }

            //入库单头
            if (receiveHeader == null)
            {
                retModel.flag = "F";
                retModel.msg = "入库单头数据为空";
            }

            //退货单明细数据
            if (returnOrderItems == null || returnOrderItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "退货单明细数据为空.";
                return retModel;
            }

            //退货订单退款明细数据
            if (refundOrders == null)
            {
                retModel.flag = "F";
                retModel.msg = "退款单数据为空";
                return retModel;
            }


            //入库单明细数据
            if (receiveItems == null || receiveItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "入库单明细数据为空.";
                return retModel;
            }


            if (returnItemList == null || returnItemList.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "退货条目明细数据为空.";
                return retModel;
            }

            if (payList == null || payList.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "退款明细数据为空.";
                return retModel;
            }

            // Only a null original order number is rejected here; an empty string passes this
            // check.
            if (serialNum == null)
            {
                retModel.flag = "F";
                retModel.msg = "原单号为空";
                return retModel;
            }

            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // All four steps run before their flags are combined. A false from any of
                    // them, including a return quantity that would exceed the quantity sold, rolls
                    // back the whole return.
                    bool returnFlag = InsertReturnData(returnOrderHead, returnOrderItems, returnOrderDiscout, refundOrders, tran, conn);
                    bool receiveFlag = InsertReceiveData(receiveHeader, receiveItems, tran, conn);
                    bool miyaPayFlag = InsertMiyaPayData(miyaPayItems, tran, conn);
                    bool updateOrderItemFlag = updataDelivery(returnItemList, payList, serialNum, tran, conn);
                    //判断所有数据是否交易成功
                    if (!(returnFlag && receiveFlag && miyaPayFlag && updateOrderItemFlag))
                    {
                        tran.Rollback();
                        db.Close();
                        retModel.flag = "F";
                        retModel.msg = "保存数据失败.";
                        return retModel;
                    }

                    tran.Commit();
                    db.Close();

                    retModel.flag = "S";
                    retModel.msg = "保存成功.";

                }
                catch (Exception e)
                {
                    tran.Rollback();
                    db.Close();

                    retModel.flag = "F";
                    retModel.msg = e.Message;
                    return retModel;
                }
            }

            return retModel;
        }

        /// <summary>
        /// 修改挂单
        /// </summary>
        /// <param name="pauseOrderId"></param>
        /// <param name="pauseOrderHeader"></param>
        /// <param name="pauseItems"></param>
        /// <returns></returns>
        public ReturnBaseModel UpdatePauseData(string pauseOrderId, PauseOrderHeader pauseOrderHeader, List<PauseOrderItemModel> pauseItems)
        {
            // Replaces a suspended order by deleting every row stored for pauseOrderId and
            // inserting the new header and items. Both steps share one transaction, so a failed
            // insert leaves the old version in place.
            ReturnBaseModel retModel = new ReturnBaseModel();

            //校验挂单标识
            if (pauseOrderId == null || pauseOrderId.Length == 0)
            {
                retModel.flag = "F";
                retModel.msg = "挂单标识为空";
                return retModel;
            }

            //校验挂单头数据
            if (pauseOrderHeader == null)
            {
                retModel.flag = "F";
                retModel.msg = "挂单头数据为空";
            }


            //校验挂单明细数据
            if (pauseItems == null || pauseItems.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "挂单明细数据为空.";
                return retModel;
            }



            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    // Deletion must come before insertion so that the new rows replace the stored
                    // ones rather than adding to them.
                    bool deleteFlag = DeletePauseData(pauseOrderId, tran, conn);
                    bool saleFlag = InsertPauseData(pauseOrderHeader, pauseItems, tran, conn);

                    //判断所有数据是否交易成功
                    if (!(deleteFlag && saleFlag))
                    {
                        tran.Rollback();
                        db.Close();
                        retModel.flag = "F";
                        retModel.msg = "保存数据失败.";
                        return retModel;
                    }

                    tran.Commit();
                    db.Close();

                    retModel.flag = "S";
                    retModel.msg = "保存成功.";

                }
                catch (Exception e)
                {
                    tran.Rollback();
                    db.Close();

                    retModel.flag = "F";
                    retModel.msg = e.Message;
                    return retModel;
                }
            }

            return retModel;
        }

        /// <summary>
        /// Records a return on the original sale inside the caller's transaction. For each returned
        /// line it adds the newly returned quantity to the quantity returned before. If the total
        /// would exceed the original quantity, the whole return is refused; otherwise the total is
        /// written back to ORDER_ITEM. Then, for each PRE_CARD refund, it adds the refunded amount
        /// to PAY_NOTE of the matching original payment. Returns false to request a rollback;
        /// exceptions propagate unchanged.
        /// </summary>
        private bool updataDelivery(List<PosCommons.Model.ReturnModel.ReturnItem> returnItemList, List<PayItem> payList, string serialNum, SqlTransaction tran, SqlConnection conn)
        {
            try
            {
                DataBase db = new DataBase();
                string selectPaymentSql = "SELECT * FROM PAYMENT_VIEW WHERE ORDER_ID = @serialNum";
                // The original payments are read once, up front, through QueryDataTable, which
                // uses its own connection. They are consulted later for the PRE_CARD lines.
                DataTable paydDataTable = QueryDataTable(selectPaymentSql, new SqlParameter("@serialNum", serialNum));
                if (paydDataTable == null) return false;
                string sql = null;
                string sqll = null;
                // A single timestamp from Common.getServerTime, formatted to seconds, is shared by
                // every PAYMENT row updated in this call.
                string lastUpdat = Common.getServerTime().ToString("yyyy-MM-dd HH:mm:ss");
                foreach (var r in returnItemList)
                {
                    try
                    {

                        // Reads how much of this line was returned before. The lookup goes through
                        // db.GetDataRow with named values, and the caller's transaction is not
                        // passed to it.
                        string SqlOldNum = @"SELECT RETURN_QUANTITY FROM ORDER_ITEM_VIEW WHERE ORDER_ID = @serialNum AND ORDER_ITEM_SEQ_ID = @orderLineNo ";
                        Dictionary<string, Object> oldNumDic = new Dictionary<string, object>();
                        oldNumDic.Add("serialNum", serialNum);
                        oldNumDic.Add("orderLineNo", r.orderLineNo);
                        System.Data.DataRow aa = db.GetDataRow(SqlOldNum, oldNumDic);
                        decimal r_saleNum = 0;
                        // A missing row, a NULL value (which converts to an empty string) or a
                        // zero all count as nothing returned before. Example: the line sold 5, 2
                        // were returned earlier, and 2 more come back now, giving a total of 4,
                        // which is allowed. Returning 4 instead gives 6, and the method returns
                        // false.
                        if (aa != null && aa["RETURN_QUANTITY"].ToString() != null && aa["RETURN_QUANTITY"].ToString() != "" && Convert.ToDecimal(aa["RETURN_QUANTITY"].ToString()) > 0)
                        {
                            r_saleNum = Convert.ToDecimal(r.saleNum) + Convert.ToDecimal(aa["RETURN_QUANTITY"].ToString());
                        }
                        else
                        {
                            r_saleNum = Convert.ToDecimal(r.saleNum);
                        }
                        // The limit is the caller's originalSaleNum, not a quantity read from
                        // ORDER_ITEM_VIEW.
                        if (r_saleNum <= Convert.ToDecimal(r.originalSaleNum))
                        {
                            string condition = "ORDER_ID = @whereOrderId AND ORDER_ITEM_SEQ_ID = @whereOrderLineNo";
                            // RETURN_QUANTITY holds the running total, while RETURN_AMOUNT is set
                            // to this return's realPay alone. IS_SYNC is reset to "0" on every
                            // update. The names carry no @ prefix because DataUpdate adds it.
                            SqlParameter[] paras = new SqlParameter[] {
                            new SqlParameter("RETURN_QUANTITY", r_saleNum),
                            new SqlParameter("RETURN_AMOUNT", r.realPay),
                            new SqlParameter("IS_SYNC","0"),
                            };

                                bool flag = DataUpdate(ref sql, ref paras, "ORDER_ITEM", condition);
                                if (!flag) return false;
                                // The WHERE parameters are appended after DataUpdate has renamed
                                // the SET parameters. A null orderLineNo is bound as an empty
                                // string.
                                SqlParameter[] allParas = paras.Concat(new SqlParameter[] {
                                    new SqlParameter("@whereOrderId", serialNum),
                                    new SqlParameter("@whereOrderLineNo", (object)r.orderLineNo ?? string.Empty)
                                }).ToArray();
                                int result = db.updateData(sql, allParas, conn, tran);
                                // Zero affected rows, for example when no line with that sequence
                                // number exists for the order, fails the whole return.
                                if (result <= 0)
                                {
                                    return false;
                                }
                            }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }


                if (payList != null && payList.Count > 0)
                {
                    // Only prepaid-card refunds update the original PAYMENT rows. Other payment
                    // types in payList are not written by this method.
                    List<PayItem> preCardlist = payList.Where(w => w.payMethodTypeId == "PRE_CARD").ToList();
                    if (preCardlist != null && preCardlist.Count > 0)
                    {
                        string condition = string.Empty;
                        foreach (var item in preCardlist)
                        {
                            decimal payMoney = Convert.ToDecimal(item.maxAmount);
                            string extPaymentId = Convert.ToString((object)item.extPaymentId);
                            // Finds the original PRE_CARD payment with the same EXT_PAYMENT_ID in
                            // the table read at the start. Single quotes are doubled because
                            // DataTable.Select takes string literals in its filter expression. If
                            // no row matches, indexing [0] throws, and the exception rolls back
                            // the return through the caller. PAY_NOTE is treated as a running
                            // refunded total.
                            decimal oldPayMoeny = Convert.ToDecimal(paydDataTable.Select("PAYMENT_METHOD_TYPE_ID='PRE_CARD' AND EXT_PAYMENT_ID='" + extPaymentId.Replace("'", "''") + "'")[0]["PAY_NOTE"]);
                            condition = "ORDER_ID = @whereOrderId AND PAYMENT_METHOD_TYPE_ID = @wherePayMethodTypeId AND EXT_PAYMENT_ID = @whereExtPaymentId ";
                            // Example: refunding 30 on a card whose PAY_NOTE holds 20 writes
                            // RETURN_AMOUNT = 30 and PAY_NOTE = 50.
                            SqlParameter[] paras = new SqlParameter[] {
                                 new SqlParameter("RETURN_AMOUNT", payMoney),
                                 new SqlParameter("PAY_NOTE", payMoney + oldPayMoeny),
                                 new SqlParameter("LAST_UPDATED_STAMP", lastUpdat),
                                 new SqlParameter("IS_SYNC","0")};
                            bool flag = DataUpdate(ref sqll, ref paras, "PAYMENT", condition);
                            if (!flag) return false;
                            SqlParameter[] allParas = paras.Concat(new SqlParameter[] {
                                 new SqlParameter("@whereOrderId", serialNum),
                                 new SqlParameter("@wherePayMethodTypeId", (object)item.payMethodTypeId ?? string.Empty),
                                 new SqlParameter("@whereExtPaymentId", (object)item.extPaymentId ?? string.Empty)
                            }).ToArray();
                            int result = db.updateData(sqll, allParas, conn, tran);
                            if (result <= 0)
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 查询操作
        /// <summary>
        ///查询支付方式
        /// </summary>
        /// <param name="postingDate"></param>
        /// <param name="storeId"></param>
        /// <param name="checkoutTable"></param>
        /// <returns></returns>
        public ReturnBaseModel getCheckoutAmountByPaymentMethod(DateTime postingDate, string storeId, ref DataTable checkoutTable)
        {

            // Summarises a store's takings per payment method for one posting date into
            // checkoutTable. Each sale contributes MAX_AMOUNT minus CHANGE_AMOUNT per order and
            // method. Each return contributes the negated sum of its refund lines, grouped under
            // the refund STYLE. The outer query adds these per method and attaches INCOME_RULE and
            // DESCRIPTION from PAYMENT_METHOD_TYPE.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            string sql = @"SELECT  T.POSTING_DATE,T.PRODUCT_STORE_ID,T.PAYMENT_METHOD_TYPE_ID,
	P.INCOME_RULE, P.DESCRIPTION,count(T.PAYMENT_METHOD_TYPE_ID) AS TOTALNUM,
  SUM(T.TotalNum) AS AMOUNT
  FROM (
   
      SELECT SOH.POSTING_DATE,SOH.PRODUCT_STORE_ID,ZF.PAYMENT_METHOD_TYPE_ID,ZF.ORDER_ID,SUM(ZF.MAX_AMOUNT-ZF.CHANGE_AMOUNT) AS TotalNum
      FROM ORDER_HEADER_VIEW SOH
      LEFT JOIN PAYMENT_VIEW ZF ON ZF.ORDER_ID = SOH.ORDER_ID 
      WHERE SOH.PRODUCT_STORE_ID = @storeId
      AND SOH.POSTING_DATE = @postingDate 
      GROUP BY SOH.POSTING_DATE,SOH.PRODUCT_STORE_ID,ZF.PAYMENT_METHOD_TYPE_ID,ZF.ORDER_ID
   
      UNION ALL
      
SELECT ROH.POSTING_DATE, ROH.PRODUCT_STORE_ID,ROD.STYLE AS PAYMENT_METHOD_TYPE_ID,ROH.ORDER_ID,-SUM(ROD.AMOUNT) AS TotalNum
FROM RETURN_ORDER_HEAD ROH
INNER JOIN REFUND_ORDER ROD ON ROH.DOC_ID=ROD.DOC_ID
WHERE ROH.PRODUCT_STORE_ID = @storeId
AND ROH.POSTING_DATE = @postingDate 
GROUP BY ROH.POSTING_DATE, ROH.PRODUCT_STORE_ID,ROD.STYLE,ROH.ORDER_ID

 ) T LEFT JOIN PAYMENT_METHOD_TYPE P ON P.PAYMENT_METHOD_TYPE_ID = T.PAYMENT_METHOD_TYPE_ID
 WHERE 1 = 1
 GROUP BY T.POSTING_DATE,T.PRODUCT_STORE_ID,T.PAYMENT_METHOD_TYPE_ID,P.INCOME_RULE,P.DESCRIPTION";
            try
            {
                // TOTALNUM counts the per-order groups, so it is the number of sales plus returns
                // that used the method. Example: one sale paid 100 with 20 change and one refund
                // of 30 in the same method give AMOUNT 50 and TOTALNUM 2. A sale without any
                // payment row produces a NULL method, which COUNT skips.
                checkoutTable = QueryDataTable(sql,
                    new SqlParameter("@storeId", storeId ?? string.Empty),
                    new SqlParameter("@postingDate", postingDate.ToString()));
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询门店过账日期
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="postingDate">ref param</param>
        /// <returns></returns>
        public ReturnBaseModel getPostingData(string storeId, ref DateTime postingDate)
        {

            // Returns the store's current posting date through postingDate. If the store has no
            // row, or its date is NULL, a store id containing "800" gets a new POSTING_DATE row
            // set to today, written through ExecuteUpdate in its own transaction. Any other id
            // gets a message asking for a correct store code.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            string sql = @"SELECT * FROM POSTING_DATE WHERE PRODUCT_STORE_ID = @storeId";

            try
            {
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);
                System.Data.DataRow dr = db.GetDataRow(sql, dic);
                if (dr == null || dr.IsNull("POSTING_DATE"))
                {
                    if (storeId.Contains("800"))
                    {
                        // Formatting to yyyy-MM-dd and parsing back drops the time part, so the
                        // date stored and returned is today at midnight.
                        DateTime paramPostingDate = System.Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        // The statement depends on the table's column order: the store id, the
                        // same date in five columns, then '0'.
                        string insertSql = "INSERT INTO POSTING_DATE VALUES(@storeId,@postingDate,@postingDate,@postingDate,@postingDate,@postingDate,'0' )";
                        SqlParameter[] insertParas = new SqlParameter[] {
                            new SqlParameter("@storeId", storeId),
                            new SqlParameter("@postingDate", paramPostingDate.ToString())
                        };
                        int rlt = ExecuteUpdate(insertSql, insertParas);
                        if (rlt != 1)
                        {
                            retModel.flag = "F";
                            retModel.msg = "创建该门店过账日期失败";
                        }
                        postingDate = paramPostingDate;
                    }
                    else
                    {
                        retModel.flag = "F";
                        retModel.msg = "请修改正确的门店编码";
                    }
                }
                else
                {
                    postingDate = System.Convert.ToDateTime(dr["POSTING_DATE"]);
                    retModel.flag = "S";
                }
                if (retModel.flag != "F")
                    retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询商品单位
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="productUnit"></param>
        /// <returns></returns>
        public ReturnBaseModel getProducUnit(string productId, ref string productUnit)
        {

            // Looks up a product's sale unit description through the UOM table. An unknown
            // product, or one with no matching unit description, sets productUnit to an empty
            // string and the flag to F without a message.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            string sql = @"select P.PRODUCT_ID,P.PRODUCT_NAME,P.SALE_PRICE,P.SALE_UNIT,U.DESCRIPTION  from PRODUCT P  
                                LEFT JOIN UOM U ON P.SALE_UNIT = U.UOM_ID  
                                where PRODUCT_ID = @productId  ";
            try
            {
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("productId", productId);
                System.Data.DataRow dr = db.GetDataRow(sql, dic);
                if (dr == null || dr.IsNull("DESCRIPTION"))
                {
                    productUnit = "";
                    retModel.flag = "F";
                }
                else
                {
                    productUnit = dr["DESCRIPTION"].ToString();
                    retModel.flag = "S";
                }
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 根据订单号查询退货信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="orderItems">退货订单数据</param>
        /// <param name="reOrderItems">退货原始数据</param>
        /// <returns></returns>
        public ReturnBaseModel getOrderItem(string orderId, ref DataTable orderItems, ref DataTable reOrderItems)
        {

            // Loads the original sale lines for orderId and the lines of any return document whose
            // doc_id equals orderId. Both queries alias their columns to the same names (line_no,
            // quantity, display_price, unit_price, discount_amount and so on), so callers can
            // handle the two tables alike. Quantities are cast to three decimal places, and a null
            // orderId is bound as an empty string.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            string sql = @"select  oiv.order_item_seq_id as line_no, oiv.product_id,oiv.product_name,oiv.product_unit_price, convert(decimal(20, 3), oiv.quantity) as quantity, oiv.display_price,oiv.unit_price, oiv.base_price,Convert(decimal(18, 3), (oiv.base_price + oiv.discount_amount)) as discount_amount,   oiv.attr_name1,     p.promo_name  from ORDER_ITEM_VIEW oiv left join product_promo p on p.product_promo_id = oiv.promo_id where oiv.order_id = @orderId";
            string reSql = @"select rot.line_no,rot.product_id,rot.product_name,rot.unit_price as product_unit_price,   convert(decimal(20, 3), rot.quantity) as quantity,  Convert(decimal(18,3),(rot.sale_amount + rot.base_price+rot.return_price+rot.attr_name1)) as display_price,rot.return_price as unit_price ,  rot.base_price,   Convert(decimal(18,3),(rot.sale_amount + rot.base_price))  as discount_amount, rot.attr_name1, p.promo_name from return_order_item rot left join product_promo p on p.product_promo_id = rot.promo_id where rot.doc_id = @orderId";
            try
            {
                orderItems = QueryDataTable(sql, new SqlParameter("@orderId", orderId ?? string.Empty));
                reOrderItems = QueryDataTable(reSql, new SqlParameter("@orderId", orderId ?? string.Empty));

                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 根据订单号查询支付信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="payitems"></param>
        /// <returns></returns>
        public ReturnBaseModel gePaymentItemById(string orderId, ref DataTable payitems)
        {

            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            // Combines the payments and refunds of one document. A payment contributes max_amount
            // minus change_amount as amount. A refund, matched on doc_id, contributes its negated
            // amount and NULL should, max and change columns. Example: paid 100 with 20 change
            // gives 80, and a refund of 30 gives -30. Method and platform names come from left
            // joins, so they are NULL when no description exists.
            string sql = @"select a.order_id, a.line_no, pt.description, m.payment_type_name, a.ext_payment_id, a.should_amount,a.max_amount, a.amount,  a.change_amount from(select p.order_id, p.line_no, p.ext_payment_id, p.payment_method_type_id, p.platform_type, p.should_amount, p.max_amount, p.max_amount - p.change_amount as amount,p.change_amount from payment p  union all select r.doc_id as order_id,r.line_no, r.ext_payment_id,r.style as payment_method_type_id, r.platform_type,null as should_amount, null as max_amount, 0 - r.amount as amount,null as change_amount from refund_order r) a  left join payment_method_type pt on pt.payment_method_type_id = a.payment_method_type_id left join miya_payment_type m on m.payment_type_id = a.platform_type where a.order_id = @orderId";
            try
            {
                payitems = QueryDataTable(sql, new SqlParameter("@orderId", orderId ?? string.Empty));
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        ///根据商品编码查询信息
        /// </summary>
        /// <param name="productId">表PRODUCT的PRODUCT_ID字段</param>
        /// <param name="productList"></param>
        /// <returns></returns>
        public ReturnBaseModel getProductById(string productId, ref List<Product> productList)
        {
            // Returns every PRODUCT row with the given id, mapped to Product by getModelList. The
            // flag is S whenever the query runs, whether or not a product matched.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            string productSql = @"SELECT * FROM PRODUCT WHERE PRODUCT_ID = @productId";


            try
            {
                //查询商品
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("productId", productId);
                productList = db.getModelList<Product>(productSql, dic);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception ee)
            {
                retModel.flag = "F";
                retModel.msg = ee.Message;
                return retModel;
            }
        }


        /// <summary>
        ///查询商品分类
        /// </summary>
        /// <param name="categoryList"></param>
        /// <returns></returns>
        public ReturnBaseModel getProductCategory(ref List<ProductCategory> categoryList)
        {
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            // Lists each distinct SML_PRODUCT_TYPE_ID used by any product, together with its name
            // from ZDEV_PARAM_CONTENT under FL_CODE '1002'. Because that filter sits in WHERE on
            // the left-joined table, types with no matching name row are dropped from the result.
            string productSqlCategory = @"SELECT A.SML_PRODUCT_TYPE_ID AS PRODUCT_CATEGORY_ID,PTI.FX_NAME AS CATEGORY_NAME FROM (
                     SELECT SML_PRODUCT_TYPE_ID FROM PRODUCT GROUP BY SML_PRODUCT_TYPE_ID) A
                     LEFT JOIN ZDEV_PARAM_CONTENT PTI 
                     ON A.SML_PRODUCT_TYPE_ID=PTI.FX_CODE 
                     WHERE PTI.FL_CODE='1002'";

            try
            {
                categoryList = db.getModelList<ProductCategory>(productSqlCategory);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception ee)
            {
                retModel.flag = "F";
                retModel.msg = ee.Message;
                return retModel;
            }
        }

        /// <summary>
        ///根据门店编码查询门店信息
        /// </summary>
        /// <param name="storeId">表PRODUCT_STORE的PRODUCT_STORE_ID字段</param>
        /// <param name="productStoreList"></param>
        /// <returns></returns>
        public ReturnBaseModel getProductStore(string storeId, ref List<PosCommons.Model.Temp.ProductStore> productStoreList)
        {
            // Returns the PRODUCT_STORE rows for one store id through productStoreList; the flag
            // is S even when none match.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();
            string productSqlCategory = @"SELECT * FROM PRODUCT_STORE WHERE PRODUCT_STORE_ID = @storeId";
            try
            {
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);
                productStoreList = db.getModelList<PosCommons.Model.Temp.ProductStore>(productSqlCategory, dic);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception ee)
            {
                retModel.flag = "F";
                retModel.msg = ee.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询是否剥皮商品
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="isPeeling"></param>
        /// <returns></returns>
        public ReturnBaseModel queryIsPeeling(string storeId, ref string isPeeling)
        {
            // isPeeling is null when the store row is missing, and an empty string when IS_PEELING
            // is NULL, since DBNull converts to an empty string.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                string sql = @"SELECT IS_PEELING FROM PRODUCT_STORE WHERE PRODUCT_STORE_ID = @storeId";

                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);

                DataRow dr = db.GetDataRow(sql, dic);
                if (dr != null)
                    isPeeling = dr["IS_PEELING"].ToString();
                else
                    isPeeling = null;

                retModel.flag = "S";
                return retModel;

            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }



        /// <summary>
        /// 查询积分消费比
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="promoIntegral"></param>
        /// <param name="integralConsumePercent"></param> 
        /// <returns></returns>
        public ReturnBaseModel queryPromoIntegral(string storeId, ref string promoIntegral, ref string integralConsumePercent)
        {
            // Reads two store settings as strings. PROMO_INTEGRAL defaults to "1" and
            // INTEGRAL_CONSUME_PERCENT to "0" when the row or the value is missing. The same
            // defaults are assigned when the query throws, so callers always receive usable values
            // even with flag F.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                string sql = @"SELECT PROMO_INTEGRAL,INTEGRAL_CONSUME_PERCENT FROM PRODUCT_STORE WHERE PRODUCT_STORE_ID = @storeId";

                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);

                DataRow dr = db.GetDataRow(sql, dic);
                if (dr != null && dr["PROMO_INTEGRAL"] != DBNull.Value)
                    promoIntegral = dr["PROMO_INTEGRAL"].ToString();
                else
                    promoIntegral = "1";

                if (dr != null && dr["INTEGRAL_CONSUME_PERCENT"] != DBNull.Value)
                    integralConsumePercent = dr["INTEGRAL_CONSUME_PERCENT"].ToString();
                else
                    integralConsumePercent = "0";

                retModel.flag = "S";
                return retModel;

            }
            catch (Exception eMsg)
            {
                integralConsumePercent = "0";
                promoIntegral = "1";
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        public ReturnBaseModel queryProTareW(string proId, string storeId, string saleStatus, ref List<PosCommons.UI.GetWeightWin.ProductTakeTare> productTakeTares)
        {
            // Loads up to four tare quantities for a product from PRODUCT_STORE_TARE. The store's
            // own row is tried first, with a fallback to the row stored under store id '*'. When
            // neither exists, the list is empty and the flag is still S.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                string sql = "";
                sql = @"SELECT QUANTITY,QUANTITY2,QUANTITY3,QUANTITY4 FROM PRODUCT_STORE_TARE WHERE PRODUCT_ID = @proId AND PRODUCT_STORE_ID = @storeId  ";
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("proId", proId);
                dic.Add("storeId", storeId);

                productTakeTares = db.getModelList<PosCommons.UI.GetWeightWin.ProductTakeTare>(sql, dic);
                if (productTakeTares.Count > 0)
                {
                }
                else
                {
                    string sql1 = "";
                    // The fallback reuses the same value dictionary; only @proId appears in this
                    // statement, and the store is fixed to '*'.
                    sql1 = @"SELECT QUANTITY,QUANTITY2,QUANTITY3,QUANTITY4 FROM PRODUCT_STORE_TARE WHERE PRODUCT_ID = @proId AND PRODUCT_STORE_ID = '*'";
                    productTakeTares = db.getModelList<PosCommons.UI.GetWeightWin.ProductTakeTare>(sql1, dic);
                    if (productTakeTares.Count > 0)
                    {
                    }
                }
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 外卖商品自动匹配去皮
        /// </summary>
        /// <param name="proId"></param>
        /// <param name="storeId"></param>
        /// <param name="saleStatus"></param>
        /// <param name="productTakeTares"></param>
        /// <returns></returns>
        public ReturnBaseModel WMqueryProTare(string proId, string storeId, string saleStatus, ref List<PosCommons.UI.GetWeightWin.ProductTakeTare> productTakeTares)
        {
            // Performs the same two-step lookup as queryProTareW, store row first and then '*',
            // but against PRODUCT_TAKE_TARE. The doc comment ties this table to takeaway products.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                string sql = "";
                sql = @"SELECT QUANTITY,QUANTITY2,QUANTITY3,QUANTITY4 FROM PRODUCT_TAKE_TARE WHERE PRODUCT_ID = @proId AND PRODUCT_STORE_ID = @storeId  ";
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("proId", proId);
                dic.Add("storeId", storeId);

                productTakeTares = db.getModelList<PosCommons.UI.GetWeightWin.ProductTakeTare>(sql.ToString(), dic);
                if (productTakeTares.Count > 0)
                {

                }
                else
                {
                    string sql1 = "";
                    sql1 = @"SELECT QUANTITY,QUANTITY2,QUANTITY3,QUANTITY4 FROM PRODUCT_TAKE_TARE WHERE PRODUCT_ID = @proId AND PRODUCT_STORE_ID = '*'";
                    productTakeTares = db.getModelList<PosCommons.UI.GetWeightWin.ProductTakeTare>(sql1, dic);
                    if (productTakeTares.Count > 0)
                    {
                    }
                    else
                    {

                    }
                }

                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询外卖订单支付信息
        /// </summary>
        /// <param name="serialNum">单号</param>
        /// <param name="type">类型</param>
        /// <param name="payments">数据集</param>
        /// <returns></returns>
        public ReturnBaseModel queryTakeByMethodType(string serialNum, string type, ref DataTable payments)
        {
            // Returns the order header fields and the payment method for one order and one payment
            // method type. Both arguments are required. An empty result is F without a message.
            // The condition on p.PAYMENT_METHOD_TYPE_ID keeps only orders that have a matching
            // payment row.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                if (String.IsNullOrEmpty(serialNum) || String.IsNullOrEmpty(type))
                {
                    retModel.flag = "F";
                    retModel.msg = "订单号或补单单号为空！";
                    return retModel;
                }

                string sql = @"select 
oh.ORDER_ID,oh.EXTERNAL_ID,oh.PRODUCT_STORE_ID,p.PAYMENT_METHOD_TYPE_ID,oh.TAKEAWAY_DATE 
 from 
ORDER_HEADER  oh 
LEFT JOIN 
PAYMENT p on oh.ORDER_ID=p.ORDER_ID
where 
oh.ORDER_ID = @serialNum AND p.PAYMENT_METHOD_TYPE_ID = @type";
                payments = QueryDataTable(sql,
                    new SqlParameter("@serialNum", serialNum),
                    new SqlParameter("@type", type));
                if (payments == null || payments.Rows.Count <= 0)
                {
                    retModel.flag = "F";
                    return retModel;
                }
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询支付金额
        /// </summary>
        /// <param name="serialNum">单号</param>
        /// <param name="type">支付类型</param>
        /// <param name="payments">支付数据集</param>
        /// <returns></returns>
        public ReturnBaseModel queryPayMoneyByMethodType(string serialNum, string type, ref DataTable payments)
        {
            // Returns all PAYMENT_VIEW rows of one order for one payment method type, and the
            // caller reads the amounts from the returned table. Empty arguments, or no matching
            // rows, give F.
            DataBase db = new DataBase();
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                if (String.IsNullOrEmpty(serialNum) || String.IsNullOrEmpty(type))
                {
                    retModel.flag = "F";
                    retModel.msg = "订单号或支付类型为空！";
                    return retModel;
                }

                string sql = @"SELECT * FROM PAYMENT_VIEW WHERE ORDER_ID = @serialNum AND PAYMENT_METHOD_TYPE_ID = @type";
                payments = QueryDataTable(sql,
                    new SqlParameter("@serialNum", serialNum),
                    new SqlParameter("@type", type));
                if (payments == null || payments.Rows.Count <= 0)
                {
                    retModel.flag = "F";
                    return retModel;
                }
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询外卖订单是否存在或审核
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="takeOutOrderId"></param>
        /// <param name="postingDate"></param>
        /// <returns></returns>
        public ReturnBaseModel queryTakeOutOrder(string storeId, string takeOutOrderId, DateTime postingDate, string platForm)
        {
            // Checks whether a takeaway order was already sold. F with a message means an order
            // exists with this external id, takeaway date and platform payment, and with
            // RETURN_APPLY_STATUS other than '1'. S means no such order exists. An empty platForm
            // is refused before the query runs.
            ReturnBaseModel retModel = new ReturnBaseModel();

            try
            {
                DataBase db = new DataBase();

                // The posting date is compared to TAKEAWAY_DATE as a yyyy-MM-dd string.
                string paraPostingDate = string.IsNullOrEmpty(postingDate.ToString()) ? DateTime.Now.ToString("yyyy-MM-dd") : postingDate.ToString("yyyy-MM-dd");
                if (string.IsNullOrEmpty(platForm))
                {
                    retModel.flag = "F";
                    retModel.msg = "参数外卖平台为空";
                    return retModel;
                }
                string sql = @"SELECT * FROM ORDER_HEADER_VIEW oh, PAYMENT_VIEW p WHERE p.ORDER_ID = oh.ORDER_ID AND oh.EXTERNAL_ID = @takeOutOrderId 
                            AND oh.RETURN_APPLY_STATUS != '1' AND oh.TAKEAWAY_DATE = @postingDate AND p.PAYMENT_METHOD_TYPE_ID = @platForm;";

                DataTable resultTab = QueryDataTable(sql,
                    new SqlParameter("@takeOutOrderId", takeOutOrderId ?? string.Empty),
                    new SqlParameter("@postingDate", paraPostingDate),
                    new SqlParameter("@platForm", platForm));
                if (resultTab.Rows.Count > 0)
                {
                    retModel.flag = "F";
                    retModel.msg = "该外卖订单已销售";
                    return retModel;
                }
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }
        /// <summary>
        /// Finds the feature categories with at least one OPTIONAL_FEATURE applied to the product.
        /// The DISTINCT subquery makes each category appear once.
        /// </summary>
        public ReturnBaseModel getProuctFeature(string productId, ref List<ProductFeatureCategory> list)
        {
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT * FROM PRODUCT_FEATURE_CATEGORY PFC WHERE PFC.PRODUCT_FEATURE_CATEGORY_ID IN (SELECT DISTINCT PF.PRODUCT_FEATURE_CATEGORY_ID FROM PRODUCT_FEATURE_APPL PFA,PRODUCT_FEATURE PF WHERE PFA.PRODUCT_FEATURE_ID = PF.PRODUCT_FEATURE_ID AND PFA.PRODUCT_ID=");
                sql.Append("@productId");
                sql.Append(" AND PFA.PRODUCT_FEATURE_APPL_TYPE_ID='OPTIONAL_FEATURE')");
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("productId", productId);
                DataBase db = new DataBase();
                list = db.getModelList<ProductFeatureCategory>(sql.ToString(), dic);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }
        /// <summary>
        /// Lists the id and description of every feature applied to the product within one
        /// category. Unlike getProuctFeature, this query does not filter on the application type.
        /// </summary>
        public ReturnBaseModel getProuctFeatureData(string productId, string featureCategoryId, ref List<ProductFeature> list)
        {
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT PF.PRODUCT_FEATURE_ID,PF.DESCRIPTION FROM PRODUCT_FEATURE_APPL PFA,PRODUCT_FEATURE PF WHERE PFA.PRODUCT_ID = ");
                sql.Append("@productId");
                sql.Append(" AND PFA.PRODUCT_FEATURE_ID = PF.PRODUCT_FEATURE_ID AND PF.PRODUCT_FEATURE_CATEGORY_ID = ");
                sql.Append("@featureCategoryId");
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("productId", productId);
                dic.Add("featureCategoryId", featureCategoryId);
                DataBase db = new DataBase();
                list = db.getModelList<ProductFeature>(sql.ToString(), dic);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询DLL常量，本地优先，如果没有则取默认
        /// </summary>
        /// <param name="productStoreId"></param>
        /// <param name="type"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public ReturnBaseModel DllControl(string productStoreId, string type, ref List<DllConstantModel> list)
        {
            // Reads the CONSTANT_VALUE rows for a constant name, first for the given store and, if
            // none exist, for STORE_ID 'DEFAULT'. The flag is S whether or not either lookup finds
            // rows, so callers must check list for null or empty before use.
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT CONSTANT_VALUE ");
                sql.Append(" FROM DLL_CONSTANT ");
                sql.Append(" WHERE STORE_ID=@STORE_ID ");
                sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");

                SqlParameter[] parasLocal = new SqlParameter[] { new SqlParameter("@STORE_ID", productStoreId),
                                                                  new SqlParameter("@CONSTANT_NAME",type)};
                DataBase db = new DataBase();
                list = db.GetDataSql<DllConstantModel>(sql.ToString(), parasLocal);
                if (list != null && list.Count > 0)
                {
                    retModel.flag = "S";
                    retModel.msg = "操作成功.";
                    return retModel;
                }
                // 本地未设置则取默认
                sql.Clear();
                sql.Append(" SELECT CONSTANT_VALUE ");
                sql.Append(" FROM DLL_CONSTANT ");
                sql.Append(" WHERE STORE_ID=@STORE_ID ");
                sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                SqlParameter[] parasDefault = new SqlParameter[] { new SqlParameter("@STORE_ID", "DEFAULT"),
                                                                  new SqlParameter("@CONSTANT_NAME",type)};
                list = null;
                // The store-specific result is discarded here. When the DEFAULT lookup is empty
                // too, list carries that empty result back to the caller.
                list = db.GetDataSql<DllConstantModel>(sql.ToString(), parasDefault);
                if (list != null && list.Count > 0)
                {
                    retModel.flag = "S";
                    retModel.msg = "操作成功.";
                    return retModel;
                }
                retModel.flag = "S";
                retModel.msg = "操作成功.";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询小票打印表头信息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public ReturnBaseModel getPrintMessage(string storeId, ref string message, ref string title, ref string message1)
        {
            // Reads the receipt title and two advertisement lines for the store. A missing store
            // row makes the indexing throw, and the catch turns that into flag F with the
            // exception message. NULL columns become empty strings.
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT PRINT_TITLE,PRINT_AD ,PRINT_AD1 FROM PRODUCT_STORE WHERE PRODUCT_STORE_ID = @storeId");
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);
                DataBase db = new DataBase();
                System.Data.DataRow dr = db.GetDataRow(sql.ToString(), dic);
                message = dr["PRINT_AD"].ToString();
                title = dr["PRINT_TITLE"].ToString();
                message1 = dr["PRINT_AD1"].ToString();
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }

        /// <summary>
        /// 查询门店所属品牌
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public ReturnBaseModel getStoreBrand(string storeId, ref string message)
        {
            // Returns F without a message when the store row does not exist. Otherwise message
            // receives BRAND_CODE, which is an empty string when the column is NULL.
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("  select  BRAND_CODE from PRODUCT_STORE where PRODUCT_STORE_ID= @storeId");
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);
                DataBase db = new DataBase();
                System.Data.DataRow dr = db.GetDataRow(sql.ToString(), dic);
                if (dr != null)
                {
                    message = dr["BRAND_CODE"].ToString();
                    retModel.flag = "S";
                }
                else
                {
                    retModel.flag = "F";
                }


                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }
        #endregion
        #region 夫妻肺片出料信息

        public ReturnBaseModel InsertDischarge(DisChargeHeaderModel sourceModel)
        {
            // Saves one discharge header and its material lines in a single transaction, using
            // explicit column lists instead of DataConvert. Every line is attempted even after a
            // failure, because the two flags collect the results. Any statement that did not
            // affect exactly one row then rolls back everything. Item rows take CREATED_STAMP and
            // IS_SYNC from the header rather than from the item.
            ReturnBaseModel retModel = new ReturnBaseModel();

            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            bool mainFlag = true;
            bool itemFlag = true;

            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    string sql = @"INSERT INTO DISCHARGE_HEADER(DISCHARGE_ID,PRODUCT_STORE_ID,PRODUCT_ID,PRODUCT_NAME,QUANTITY,TASTE,TASTEENG,NOMETAIL,NOMETAILSTR,CREATED_STAMP,IS_SYNC)
                                  VALUES(@DISCHARGE_ID,@PRODUCT_STORE_ID,@PRODUCT_ID,@PRODUCT_NAME,@QUANTITY,@TASTE,@TASTEENG,@NOMETAIL,@NOMETAILSTR,@CREATED_STAMP,@IS_SYNC); ";
                    SqlParameter[] pars = new SqlParameter[] {
                                    new SqlParameter("@DISCHARGE_ID", sourceModel.DISCHARGE_ID),
                                    new SqlParameter("@PRODUCT_STORE_ID", sourceModel.PRODUCT_STORE_ID),
                                    new SqlParameter("@PRODUCT_ID", sourceModel.PRODUCT_ID),
                                    new SqlParameter("@PRODUCT_NAME", sourceModel.PRODUCT_NAME),
                                    new SqlParameter("@QUANTITY", sourceModel.QUANTITY),
                                    new SqlParameter("@TASTE", sourceModel.TASTE),
                                    new SqlParameter("@TASTEENG", sourceModel.TASTEENG),
                                    new SqlParameter("@NOMETAIL", sourceModel.NOMETAIL),
                                    new SqlParameter("@NOMETAILSTR", sourceModel.NOMETAILSTR),
                                    new SqlParameter("@CREATED_STAMP", sourceModel.CREATED_STAMP),
                                    new SqlParameter("@IS_SYNC", sourceModel.IS_SYNC),
                    };
                    int result = db.updateData(sql, pars, conn, tran);
                    if (result != 1)
                        mainFlag = false;

                    // A null or empty itemModel list saves the header alone.
                    if(sourceModel.itemModel!=null && sourceModel.itemModel.Count>0)
                    {
                        foreach (var item in sourceModel.itemModel)
                        {
                             sql = @" INSERT INTO DISCHARGE_ITEAM(DISCHARGE_ID,METAIL_CODE,METAIL_NAME,SHOULD_NUM,REAL_NUM,CREATED_STAMP,IS_SYNC)
                                                VALUES(@DISCHARGE_ID,@METAIL_CODE,@METAIL_NAME,@SHOULD_NUM,@REAL_NUM,@CREATED_STAMP,@IS_SYNC);";
                             SqlParameter[] parsI = new SqlParameter[] {
                                    new SqlParameter("@DISCHARGE_ID", item.DISCHARGE_ID),
                                    new SqlParameter("@METAIL_CODE", item.METAIL_CODE),
                                    new SqlParameter("@METAIL_NAME", item.METAIL_NAME),
                                    new SqlParameter("@SHOULD_NUM", item.SHOULD_NUM),
                                    new SqlParameter("@REAL_NUM", item.REAL_NUM),
                                    new SqlParameter("@CREATED_STAMP", sourceModel.CREATED_STAMP),
                                    new SqlParameter("IS_SYNC", sourceModel.IS_SYNC),
                                 };
                             result = db.updateData(sql, parsI, conn, tran);
                            if (result != 1)
                                itemFlag = false;

                        }
                    }

                    if (!mainFlag || !itemFlag)
                    {
                        tran.Rollback();
                        db.Close();
                        retModel.flag = "F";
                        retModel.msg = "保存数据失败.";
                        return retModel;
                    }
                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";

                }
                catch (Exception eMsg)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = eMsg.Message;
                    logger.Error("夫妻肺片保存失败" + eMsg.Message);
                    return retModel;
                }
            }

            return retModel;
        }
        #endregion
        #region 记录灯记录表，商品操作表


        /// <summary>
        /// 保存灯记录表数据
        /// </summary>
        /// <param name="allItemList">数据信息</param>
        /// <returns></returns>
        public ReturnBaseModel InsertAllItemData(List<SalePosLog> allItemList)
        {
            // Saves a batch of SALE_POS_LOG rows all-or-nothing. A row count other than one
            // returns F after a rollback. An exception, however, is rethrown after rolling back
            // and closing, so callers must handle it themselves. An empty list commits nothing and
            // returns S.
            ReturnBaseModel retModel = new ReturnBaseModel();
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    string sql = null;
                    SqlParameter[] paras = new SqlParameter[] { };
                    foreach (var item in allItemList)
                    {
                        bool flag = DataConvert<SalePosLog>(item, ref sql, ref paras, "SALE_POS_LOG");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result != 1)//这里也可以使用param传值
                        {
                            tran.Rollback();
                            db.Close();
                            retModel.flag = "F";
                            retModel.msg = "保存数据失败.";
                            return retModel;
                        }
                    }
                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";
                }
                catch (Exception eMsg)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = eMsg.Message;
                    throw;
                }
            }

            return retModel;
        }
        /// <summary>
        /// Follows the same all-or-nothing pattern as InsertAllItemData for STORE_SALE_OPR_LOG
        /// rows, including the rethrow on exceptions.
        /// </summary>
        public ReturnBaseModel InsertStoreSaleOprLog(List<StoreSaleOprLog> allItemList)
        {
            ReturnBaseModel retModel = new ReturnBaseModel();
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    string sql = null;
                    SqlParameter[] paras = new SqlParameter[] { };
                    foreach (var item in allItemList)
                    {
                        bool flag = DataConvert<StoreSaleOprLog>(item, ref sql, ref paras, "STORE_SALE_OPR_LOG");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result != 1)//这里也可以使用param传值
                        {
                            tran.Rollback();
                            db.Close();
                            retModel.flag = "F";
                            retModel.msg = "保存数据失败.";
                            return retModel;
                        }
                    }
                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";
                }
                catch (Exception eMsg)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = eMsg.Message;
                    throw;
                }
            }

            return retModel;
        }
        #endregion 
        #region 保存副屏图片相关

        public ReturnBaseModel getZyStoreFileLink(string storeId, ref System.Data.DataRow dr)
        {
            // Returns the store's ZY_STORE_FILE_LINK row for FILE_TYPE '2' through dr, including
            // its local and new version fields. The flag is S even when nothing matches, so
            // callers should check dr for null, as other methods here do with GetDataRow.
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("select VERSION_LOCAL,VERSION_NEW,FILE_TYPE,FILE_NAME,FILE_LINK from ZY_STORE_FILE_LINK where PRODUCT_STORE_ID= @storeId AND FILE_TYPE='2'");
                Dictionary<string, Object> dic = new Dictionary<string, object>();
                dic.Add("storeId", storeId);
                DataBase db = new DataBase();
                dr = db.GetDataRow(sql.ToString(), dic);
                retModel.flag = "S";
                return retModel;
            }
            catch (Exception eMsg)
            {
                retModel.flag = "F";
                retModel.msg = eMsg.Message;
                return retModel;
            }
        }
        public string updateZyStoreFileLink(string storeId, string verSion)
        {
            // Sets VERSION_LOCAL on the store's FILE_TYPE '2' row in its own transaction. Returns
            // the text "200" once the statement runs, even if no row matched. Returns "500" after
            // logging when it throws. Null arguments are bound as empty strings.
            ReturnBaseModel retModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("update dbo.ZY_STORE_FILE_LINK set VERSION_LOCAL = @verSion where PRODUCT_STORE_ID= @storeId and FILE_TYPE='2'");
                SqlParameter[] paras = new SqlParameter[] {
                    new SqlParameter("@verSion", verSion ?? string.Empty),
                    new SqlParameter("@storeId", storeId ?? string.Empty)
                };
                ExecuteUpdate(sql.ToString(), paras);
                return "200";
            }
            catch (Exception eMsg)
            {
                logger.Error("修改门店副屏图片版本号：" + eMsg.Message);
                return "500";
            }
        }

        #endregion

 
         /// <summary>
        /// 保存评价器记录
        /// </summary>
        /// <param name="allItemList">数据信息</param>
        /// <returns></returns>
        public ReturnBaseModel InsertEvaluator(List<PosCommons.Model.ProductStoreEvaluator.ProductStoreEvaluator> allItemList)
        {
            // Inserts a batch into PRODUCT_STORE_EVALUATOR all-or-nothing, following the
            // InsertAllItemData pattern. A wrong row count returns F; exceptions are rethrown
            // after the rollback.
            ReturnBaseModel retModel = new ReturnBaseModel();
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    string sql = null;
                    SqlParameter[] paras = new SqlParameter[] { };
                    foreach (var item in allItemList)
                    {
                        bool flag = DataConvert<PosCommons.Model.ProductStoreEvaluator.ProductStoreEvaluator>(item, ref sql, ref paras, "PRODUCT_STORE_EVALUATOR");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result != 1)//这里也可以使用param传值
                        {
                            tran.Rollback();
                            db.Close();
                            retModel.flag = "F";
                            retModel.msg = "保存数据失败.";
                            return retModel;
                        }
                    }
                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";
                }
                catch (Exception eMsg)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = eMsg.Message;
                    throw;
                }
            }

            return retModel;
        }
        public ReturnBaseModel insertDownloadLog(List<DownloadLog> allItemList)
        {
            // Inserts a batch into DOWNLOAD_LOG all-or-nothing, with the same rollback-and-rethrow
            // behaviour as the other log inserts.
            ReturnBaseModel retModel = new ReturnBaseModel();
            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {
                    string sql = null;
                    SqlParameter[] paras = new SqlParameter[] { };
                    foreach (var item in allItemList)
                    {
                        bool flag = DataConvert<DownloadLog>(item, ref sql, ref paras, "DOWNLOAD_LOG");
                        int result = db.updateData(sql, paras, conn, tran);
                        if (result != 1)//这里也可以使用param传值
                        {
                            tran.Rollback();
                            db.Close();
                            retModel.flag = "F";
                            retModel.msg = "保存数据失败.";
                            return retModel;
                        }
                    }
                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";
                }
                catch (Exception eMsg)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = eMsg.Message;
                    throw;
                }
            }

            return retModel;
        }

        /// <summary>
        /// 扫码枪盘点
        /// </summary>
        /// <returns></returns>
        public ReturnBaseModel importScanCode( List<Stocktaking.ProductStocktakingWeighTwo> proStkWeight)
        {
            // Saves scanner stocktaking weights in one transaction through
            // InsertProductStocktakingWeighData. A null or empty list is refused before a
            // connection is opened. A false result or an exception rolls back and returns F
            // instead of throwing.
            ReturnBaseModel retModel = new ReturnBaseModel();
            #region 数据校验

            //校验订单明细数据
            if (proStkWeight == null || proStkWeight.Count <= 0)
            {
                retModel.flag = "F";
                retModel.msg = "明细数据为空.";
                return retModel;
            }
            #endregion

            DataBase db = new DataBase();
            SqlConnection conn = db.GetSqlConnection();
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                try
                {

                    bool invenTranFlag = InsertProductStocktakingWeighData(proStkWeight, tran, conn);

                    //判断所有数据是否交易成功
                    if (!invenTranFlag)
                    {
                        tran.Rollback();
                        db.Close();
                        retModel.flag = "F";
                        retModel.msg = "保存数据失败.";
                        return retModel;
                    }

                    tran.Commit();
                    db.Close();
                    retModel.flag = "S";
                    retModel.msg = "保存成功.";
                }
                catch (Exception e)
                {
                    tran.Rollback();
                    db.Close();
                    retModel.flag = "F";
                    retModel.msg = e.Message;
                    return retModel;
                }
            }

            return retModel;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="items">数据信息</param>
        /// <param name="tran">事务对象</param>
        /// <param name="conn">数据库连接</param>
        /// <returns></returns>
        private bool InsertProductStocktakingWeighData(List<Stocktaking.ProductStocktakingWeighTwo> items, SqlTransaction tran, SqlConnection conn)
        {
            // Inserts each weighing row into PRODUCT_STOCKTAKING_WEIGH through the caller's
            // transaction, stopping at the first statement that does not affect exactly one row.
            // The rows written before that point stay pending until importScanCode rolls them
            // back.
            try
            {
                DataBase db = new DataBase();
                string sql = null;
                SqlParameter[] paras = new SqlParameter[] { };
                sql = null;
                paras = null;
                foreach (var item in items)
                {
                    bool isflag = DataConvert<Stocktaking.ProductStocktakingWeighTwo>(item, ref sql, ref paras, "PRODUCT_STOCKTAKING_WEIGH");
                    int resulti = db.updateData(sql, paras, conn, tran);
                    if (resulti != 1)
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("DbDAL InsertPauseData exception:" + e.Message);
                throw e;
            }

            return true;
        }

 
        
    }
}
