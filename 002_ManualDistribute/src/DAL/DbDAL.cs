/*
 * Reads and writes the store delivery tables for manual distribution through the PosCommons
 * DataBase helper. SQL is built in StringBuilders and values are bound as SqlParameters. Public
 * methods return a ReturnBaseModel, flagged "F" with the exception message when a query throws,
 * and hand their rows back through ref arguments. InsertDelivery is the one multi-step write. It
 * first checks the parent delivery command. Then, inside one SqlTransaction, it calls
 * insertDeliveryData, builds a matching receive command for insertReceiveCommandData and ends with
 * updateDeliveryCommand, rolling back when any step reports false. The private helpers share that
 * connection and transaction, and DataConvert turns each model into an INSERT statement by
 * reflection.
 */
using PosCommons;
using PosCommons.Database;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.ReceiveModel;
using PosCommons.Model.UserModel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using CommonMethod = PosCommons.CommonMethod;
using UUID = PosCommons.UUID;

namespace ManualDistribute.DAL
{
    /// <summary>
    /// 数据库数据访问层
    /// </summary>
    public class DbDAL
    {
        #region 初始化数据
        /// <summary>
        /// 商品数据
        /// </summary>
        /// <param name="categoryId">商品类型ID</param>
        /// <param name="productStoreId">门店ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel ProductData(string categoryId, string productStoreId,string deliveryType,string scaleId,string docId, ref List<ProductModel> list)
        {
            // Lists the products of one small category for the picking screen, each joined to its
            // category name and to its auto-delivery row for the given scale. Rows go back through
            // the ref list. On an exception the list keeps whatever the caller passed in and flag
            // is "F", so callers must check flag before trusting the list.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                // Product names exactly two characters long get a space between the characters, so
                // "AB" comes back as "A B"; every other length is returned unchanged.
                sql.Append(" SELECT P.PRODUCT_ID,CASE WHEN len(P.PRODUCT_NAME) = 2 THEN LEFT(P.PRODUCT_NAME,1)+' '+right(P.PRODUCT_NAME,1)  ELSE P.PRODUCT_NAME END as PRODUCT_NAME, P.SALE_UNIT AS PRIMARY_UNIT,P.SALE_PRICE, P.PRODUCT_BARCODE, ZPC.FX_NAME AS PRODUCT_CATEGORY_NAME ,P.PRODUCT_TYPE_ID,DPA.SCALE_ID,SEQNUM ");
                sql.Append(" FROM PRODUCT P ");
                sql.Append(" LEFT JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FX_CODE=P.SML_PRODUCT_TYPE_ID ");
                sql.Append(" LEFT JOIN DELIVERY_PRODUCT_AUTO DPA ON DPA.PRODUCT_ID=P.PRODUCT_ID ");
                 // The join scale is chosen per call. The inner query counts DELIVERY_PRODUCT_AUTO
                 // rows whose SCALE_ID equals @SCALE_ID. If the count is 0 it yields '*',
                 // otherwise @SCALE_ID itself. For example, scale "S1" with no rows of its own
                 // falls back to the '*' rows, while a scale with 3 rows joins only its own rows.
                 sql.Append(" AND DPA.SCALE_ID=( SELECT(CASE WHEN X.NUMS = 0 THEN '*' ELSE X.SCALE_ID END) AS SCALE_ID  FROM(  ");
                sql.Append(" SELECT @SCALE_ID AS SCALE_ID, COUNT(1) AS NUMS FROM DELIVERY_PRODUCT_AUTO D WHERE  D.SCALE_ID = @SCALE_ID) X ) ");
                sql.Append(" WHERE P.SML_PRODUCT_TYPE_ID =@SML_PRODUCT_TYPE_ID");
                // When a command document is given, products whose command line for that document
                // already has PS_STATUS 1 are excluded. UpdateDeliveryCommandPlan sets that status
                // when a line is removed.
                if(docId != "")
                {
                    sql.Append(" and p.product_id not in(SELECT PRODUCT_ID FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID = @DOC_ID and PS_STATUS = 1)");
                }
                // These conditions test a column of the left-joined DPA row. With deliveryType "1"
                // or "2", products that have no matching auto-delivery row have a NULL
                // DELIVERY_TYPE and drop out. Any other deliveryType value adds no filter, so
                // those products stay.
                if (deliveryType == "1")
                {
                    sql.Append(" AND DPA.DELIVERY_TYPE='1'");    
                }else if (deliveryType =="2")
                {
                    sql.Append(" AND DPA.DELIVERY_TYPE='2'");    
                }
               
                // With a store ID, a product must be enabled with IS_PS 'Y' for that store.
                // Without one, being enabled for any store is enough.
                if (productStoreId != "")
                {
                    sql.Append(" AND EXISTS(SELECT * FROM PRODUCT_STORE_IS_ENABLE  PSIE ");
                    sql.Append(" WHERE PSIE.PRODUCT_STORE_ID=@PRODUCT_STORE_ID AND PSIE.PRODUCT_ID = P.PRODUCT_ID AND PSIE.IS_PS='Y' ) ");
                }
                else
                {
                    sql.Append(" AND EXISTS(SELECT * FROM PRODUCT_STORE_IS_ENABLE  PSIE ");
                    sql.Append(" WHERE PSIE.PRODUCT_ID = P.PRODUCT_ID AND PSIE.IS_PS='Y' )");
                }
                
                sql.Append(" AND P.PRODUCT_NAME IS NOT NULL ");
                // Products with a SEQNUM come first in ascending order and products without one
                // come last. Sequences 3, NULL, 1 come out as 1, 3, NULL.
                sql.Append(" ORDER BY CASE WHEN SEQNUM IS NULL THEN 1 ELSE 0 END ASC , SEQNUM ASC ");

                SqlParameter[] param;

                // @DOC_ID and @PRODUCT_STORE_ID are bound only in the combinations where the
                // clauses above reference them. These four branches must stay in step with the two
                // if blocks that append those clauses. A null scaleId is sent as an empty string
                // rather than as null.
                if (productStoreId != "")
                {
                    if (docId != "")
                    {
                        param = new SqlParameter[]{
                        new SqlParameter("@SML_PRODUCT_TYPE_ID",categoryId),
                        new SqlParameter("@DOC_ID",docId),
                        new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                        new SqlParameter("@SCALE_ID",scaleId ?? "")
                    };
                    }
                    else
                    {
                        param = new SqlParameter[]{
                        new SqlParameter("@SML_PRODUCT_TYPE_ID",categoryId),
                        new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                        new SqlParameter("@SCALE_ID",scaleId ?? "")
                    };
                    }
                   
                }
                else
                {
                    if (docId != "")
                    {
                        param = new SqlParameter[]{
                        new SqlParameter("@SML_PRODUCT_TYPE_ID",categoryId),
                        new SqlParameter("@DOC_ID",docId),
                        new SqlParameter("@SCALE_ID",scaleId ?? "")
                    };
                    }
                    else
                    {
                        param = new SqlParameter[]{
                        new SqlParameter("@SML_PRODUCT_TYPE_ID",categoryId),
                        new SqlParameter("@SCALE_ID",scaleId ?? "")
                    };
                    }
                }

                DataBase dal = new DataBase();
                // GetDataSql maps each result column onto the ProductModel property of the same
                // name. The aliases in the SELECT, such as PRIMARY_UNIT and PRODUCT_CATEGORY_NAME,
                // exist so the columns land on those properties.
                list = dal.GetDataSql<ProductModel>(sql.ToString(), param);

                // Success is reported even when no product matches; an empty list is a valid
                // result.
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                // Every query failure is turned into flag "F" with the exception text, so nothing
                // is thrown to the caller.
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 门店数据
        /// </summary>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel ProductStoreData(ref List<ProductStoreModel> list)
        {
            // Lists every named store other than the logged-in one, as possible delivery targets.
            // The store to exclude comes from UserLoginModel.PRODUCT_STORE_ID, not from an
            // argument. The brand name is looked up among the parameter rows with FL_CODE '1003'.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT  PS.PRODUCT_STORE_ID,PS.STORE_NAME,PS.TELEPHONE,PS.ADDRESS,PS.STORE_STATUS_ID, PS.OWNER_PARTY_ID, PS.PAY_TO_PARTY_ID,   ");
                sql.Append("     PS.PRODUCT_STORE_TYPE_ID, PS.CARRIER_PARTY_ID, PS.GEO_ID, PS.GEO_NAME,PS.BRAND_CODE, ZPC.FX_NAME AS BRAND_NAME  ");
                sql.Append(" FROM PRODUCT_STORE PS LEFT JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FX_CODE=PS.BRAND_CODE AND ZPC.FL_CODE='1003'  ");
                sql.Append(" WHERE PS.PRODUCT_STORE_ID<>@PRODUCT_STORE_ID ");
                sql.Append(" AND PS.STORE_NAME IS NOT NULL ");
                // Results are sorted by store ID so the list order is stable between calls.
                sql.Append(" ORDER BY PS.PRODUCT_STORE_ID ASC ");

                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",UserLoginModel.PRODUCT_STORE_ID)
                };
                list = dal.GetDataSql<ProductStoreModel>(sql.ToString(), param);
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }

        }

        /// <summary>
        /// 仓库数据
        /// </summary>
        /// <param name="productStoreId">门店ID</param> 
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel FacilityDataByProductStoreId(string productStoreId, ref List<FacilityModel> list)
        {
            // Lists the facilities of the logged-in store, leaving out those of type
            // 'T-WAREHOUSE'. The store is bound from UserLoginModel.PRODUCT_STORE_ID.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT F.FACILITY_ID,F.FACILITY_NAME,F.FACILITY_TYPE_ID,PS.PRODUCT_STORE_ID,PS.STORE_NAME ");
                sql.Append(" FROM FACILITY F ");
                // A facility qualifies only if two things hold. The store's owner party must own
                // it, and a PRODUCT_STORE_FACILITY row must link it to that same store.
                sql.Append(" INNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID=PS.OWNER_PARTY_ID ");
                sql.Append(" INNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID=F.FACILITY_ID AND PS.PRODUCT_STORE_ID=PSF.PRODUCT_STORE_ID ");
                sql.Append(" WHERE F.FACILITY_TYPE_ID<>'T-WAREHOUSE' ");
                sql.Append(" AND PS.PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");
                sql.Append(" ORDER BY F.FACILITY_ID ASC ");

                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",UserLoginModel.PRODUCT_STORE_ID)
                };
                list = dal.GetDataSql<FacilityModel>(sql.ToString(), param);
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }

        }

        /// <summary>
        /// 移动类型配送数据
        /// </summary>
        /// <param name="productStoreId">门店ID</param> 
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel MovementTypeDeliveryData(string productStoreId, ref List<MovementTypeModel> list)
        {
            // Pairs each delivery movement type ('DZ' or 'DF') with the logged-in store's source
            // facilities and, where one exists, its 'T-WAREHOUSE' facility. Each result row
            // therefore carries the movement type, a from facility and an optional to facility.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT MT.MOVEMENT_TYPE_ID,MT.MOVEMENT_TYPE_NAME,F.*,FT.* ");
                sql.Append(" FROM MOVEMENT_TYPE MT ");
                // F is the store's non-'T-WAREHOUSE' facilities. It is inner-joined on the
                // movement type's FROMFACILITY_TYPE_ID, so a movement type whose source type the
                // store lacks yields no rows at all.
                sql.Append(" INNER JOIN ( ");
                sql.Append(" \tSELECT F.FACILITY_ID,F.FACILITY_NAME,F.FACILITY_TYPE_ID,PS.PRODUCT_STORE_ID,PS.STORE_NAME ");
                sql.Append(" \tFROM FACILITY F ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID=PS.OWNER_PARTY_ID ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID=F.FACILITY_ID AND PS.PRODUCT_STORE_ID=PSF.PRODUCT_STORE_ID ");
                sql.Append(" \tWHERE F.FACILITY_TYPE_ID<>'T-WAREHOUSE' ");
                sql.Append("    AND PS.PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");
                sql.Append(" ) F ON MT.FROMFACILITY_TYPE_ID=F.FACILITY_TYPE_ID ");
                // FT is the store's 'T-WAREHOUSE' facilities, renamed with a _TO suffix so they do
                // not clash with F's columns. The left join keeps rows with NULL _TO columns when
                // no facility has the movement type's TOFACILITY_TYPE_ID.
                sql.Append(" LEFT JOIN ( ");
                sql.Append(" \tSELECT F.FACILITY_ID AS FACILITY_ID_TO,F.FACILITY_NAME AS FACILITY_NAME_TO,F.FACILITY_TYPE_ID AS FACILITY_TYPE_ID_TO ");
                sql.Append(" \tFROM FACILITY F ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID=PS.OWNER_PARTY_ID ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID=F.FACILITY_ID AND PS.PRODUCT_STORE_ID=PSF.PRODUCT_STORE_ID ");
                sql.Append(" \tWHERE F.FACILITY_TYPE_ID='T-WAREHOUSE' ");
                sql.Append("    AND PS.PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");
                sql.Append(" ) FT ON MT.TOFACILITY_TYPE_ID=FT.FACILITY_TYPE_ID_TO ");
                sql.Append(" WHERE MT.MOVEMENT_TYPE_ID IN ('DZ','DF') ");
                sql.Append(" ORDER BY F.FACILITY_ID ASC ");

                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",UserLoginModel.PRODUCT_STORE_ID)
                };
                list = dal.GetDataSql<MovementTypeModel>(sql.ToString(), param);
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }

        }

        /// <summary>
        /// 插入配送数据
        /// </summary>
        /// <param name="header">头档</param>
        /// <param name="items">明细档</param>
        /// <param name="boxs">箱档</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel InsertDelivery(DeliveryHeaderModel header, List<DeliveryItemModel> items, List<DeliveryBoxModel> boxs)
        {
            // Saves a delivery note and its mirrored receive command as one unit of work. It
            // rejects a missing header or an empty item list, checks that the parent command is
            // confirmed and open, and then writes everything inside one transaction. The result is
            // "S" with a saved message, or "F" with the reason. Exceptions during the status
            // checks, before the transaction starts, are not caught here.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            DataBase dal = new DataBase();

            // These checks run before any connection or transaction is opened, so a rejected call
            // leaves the database untouched.
            if (header == null)
            {
                returnModel.flag = "F";
                returnModel.msg = "发货单头数据为空.";
                return returnModel;
            }
            if (items == null || items.Count <= 0)
            {
                returnModel.flag = "F";
                returnModel.msg = "发货单明细数据为空.";
                return returnModel;
            }

            // A delivery made against a delivery command (BASE_ENTRY set) must find that command.
            // A manual delivery with no BASE_ENTRY skips all the status checks below.
            if (!string.IsNullOrEmpty(header.BASE_ENTRY))
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT * FROM DELIVERY_COMMAND_HEADER WHERE DOC_ID=@DOC_ID ");
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",header.BASE_ENTRY)
                };
                List<DeliveryCommandHeaderModel> list = dal.GetDataSql<DeliveryCommandHeaderModel>(sql.ToString(), param);
                if (list == null || list.Count <= 0)
                {
                    returnModel.flag = "F";
                    returnModel.msg = "根据父单号没有查询到对应的配送计划.";
                    return returnModel;
                }

                // A command without DOC_STATUS cannot be judged, so it is refused before the
                // numeric conversion below is attempted.
                if (string.IsNullOrEmpty(list[0].DOC_STATUS))
                {
                    returnModel.flag = "F";
                    returnModel.msg = header.BASE_ENTRY + ":单据状态为空.";
                    return returnModel;
                }
                else
                {
                    // An empty business STATUS is treated as "0" before it is compared with the
                    // Open value.
                    string status = string.IsNullOrEmpty(list[0].STATUS) ? "0" : list[0].STATUS;
                    // The stored DOC_STATUS is compared as text with the Confirm enum value
                    // rendered as a number. On a mismatch, the value is converted to int only to
                    // choose a label: 0 is reported as draft (草稿), 4 as void (作废) and anything
                    // else as not confirmed. A non-numeric value makes Convert.ToInt32 throw here,
                    // outside the try block.
                    if (!list[0].DOC_STATUS.Equals(Convert.ToInt32(CommonMethod.DocStatus.Confirm).ToString()))
                    {
                        string doc_statusStr = "";
                        int doc_status = Convert.ToInt32(list[0].DOC_STATUS);
                        switch (doc_status)
                        {
                            case 0:
                                doc_statusStr = "草稿";
                                break;
                            case 4:
                                doc_statusStr = "作废";
                                break;
                            default:
                                doc_statusStr = "非确认";
                                break;
                        }
                        returnModel.flag = "F";
                        returnModel.msg = "配送计划单： " + header.BASE_ENTRY + ":单据是：" + doc_statusStr + "状态,不能配送!";
                        return returnModel;
                    }
                    // A confirmed command must also still be open. A status of 1 is reported as
                    // partly requested and 2 as requested. For any other value the label stays
                    // empty, but the delivery is still refused.
                    if (!status.Equals(Convert.ToInt32(CommonMethod.BusinessStatus.Open).ToString()))
                    {
                        string statusStr = "";
                        int status1 = Convert.ToInt32(status);
                        switch (status1)
                        {
                            case 1:
                                statusStr = "部分已请";
                                break;
                            case 2:
                                statusStr = "已请";
                                break;
                        }
                        returnModel.flag = "F";
                        returnModel.msg = "配送计划单: " + header.BASE_ENTRY + "操作是：" + statusStr + "状态,不能配送!";
                        return returnModel;
                    }
                }
            }

            //获取会话连接
            SqlConnection conn = dal.GetSqlConnection();

            //开启事务
            using (SqlTransaction tran = conn.BeginTransaction())
            {
                // Every write below uses conn and tran. Each early return first calls
                // tran.Rollback, so a failed step leaves no partial delivery, receive command or
                // status update behind.
                try
                {
                    // Enumerable.Sum over nullable decimals skips null quantities and gives 0 when
                    // all are null, so totalNumber is never null. Quantities 2, null and 3 sum to
                    // 5.
                    decimal? totalNumber = items.Sum(w => w.QUANTITY);

                    string message = null;
                    // When the total is zero or negative, no delivery or receive rows are written.
                    // The parent command update below still runs and the transaction is committed,
                    // so the call reports "S" without saving items.
                    if (totalNumber > 0)
                    {
                        // insertDeliveryData writes the header, items and boxes, and marks the
                        // command lines as delivered. It reports its reason through message, which
                        // is passed on unchanged as the result's msg.
                        bool ress = insertDeliveryData(header, items, boxs, tran, conn, ref message);
                        if (!ress)
                        {
                            tran.Rollback();
                            returnModel.flag = "F";
                            returnModel.msg = message;
                            return returnModel;
                        }

                        // facilityId is the receiving facility shared by every receive line.
                        // facilityId1 holds the sending facility found by the fallback lookup.
                        // movementTypeIdTo is the movement type used on the receiving side.
                        string facilityId = null;
                        string facilityId1 = null;
                        string movementTypeIdTo = null;

                        //插入收货指令
                        string receiveCommandId = UUID.SetUpUUID.getReceiveCommandUUID();

                        // The receive command mirrors the delivery header with the stores swapped.
                        // PRODUCT_STORE_ID becomes the receiving store, PRODUCT_STORE_ID_FROM
                        // records the sender, and BASE_ENTRY points back at the delivery document.
                        ReceiveCommandHeaderModel receiveHeader = new ReceiveCommandHeaderModel();
                        receiveHeader.DOC_ID = receiveCommandId;
                        receiveHeader.POSTING_DATE = header.POSTING_DATE;
                        // The receive command is created already confirmed and open, so the
                        // receiving store can act on it without a separate confirmation step.
                        receiveHeader.DOC_STATUS = Convert.ToInt32(CommonMethod.DocStatus.Confirm).ToString();
                        receiveHeader.STATUS = Convert.ToInt32(CommonMethod.BusinessStatus.Open).ToString();
                        receiveHeader.BASE_ENTRY = header.DOC_ID;
                        receiveHeader.USER_ID = header.USER_ID;
                        receiveHeader.PRODUCT_STORE_ID = header.PRODUCT_STORE_ID_TO;
                        receiveHeader.PRODUCT_STORE_ID_FROM = header.PRODUCT_STORE_ID;
                        receiveHeader.AMOUNT = header.AMOUNT;
                        // Formatting and re-parsing the current time drops the sub-second part.
                        // 10:15:30.742 becomes 10:15:30, and that value is shared by the header,
                        // items and boxes.
                        receiveHeader.CREATED_STAMP = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        receiveHeader.UPDATED_STAMP = receiveHeader.CREATED_STAMP;
                        // IS_SYNC "0" marks the new row as not yet synchronized; every receive row
                        // built here gets the same flag.
                        receiveHeader.IS_SYNC = "0";

                        StringBuilder sql = new StringBuilder();
                        // The receive command's movement type is the MOVEMENT_TYPE_ID_TO
                        // configured for the delivery's movement type. Without one the whole save
                        // is rolled back.
                        sql.Append(" SELECT TOP 1 MOVEMENT_TYPE_ID_TO FROM MOVEMENT_TYPE WHERE MOVEMENT_TYPE_ID=@MOVEMENT_TYPE_ID ");
                        SqlParameter[] param = new SqlParameter[]{
                            new SqlParameter("@MOVEMENT_TYPE_ID",header.MOVEMENT_TYPE_ID)
                        };
                        object obj = dal.ExecuteScalar(sql.ToString(), param, conn, tran);
                        if (obj != null)
                        {
                            movementTypeIdTo = obj.ToString();
                        }
                        else
                        {
                            tran.Rollback();
                            returnModel.flag = "F";
                            returnModel.msg = "没有查询到收货指令移动类型.";
                            return returnModel;
                        }
                        // The header keeps this value even if the facility fallback below later
                        // overwrites movementTypeIdTo.
                        receiveHeader.MOVEMENT_TYPE_ID = movementTypeIdTo;

                        List<ReceiveCommandItemModel> receiveItems = new List<ReceiveCommandItemModel>();
                        foreach (DeliveryItemModel item in items)
                        {
                            // The receiving facility is resolved only while facilityId is still
                            // empty. After the first item sets it, later items reuse it with no
                            // further queries.
                            if (string.IsNullOrEmpty(facilityId))
                            {
                                if (!string.IsNullOrEmpty(item.BASE_ENTRY))
                                {
                                    StringBuilder sql1 = new StringBuilder();
                                    // The first choice is a FACILITY_ID_TO already recorded on the
                                    // parent command's lines. The lookup is keyed by
                                    // header.BASE_ENTRY, even though the item's own BASE_ENTRY
                                    // decides whether it runs.
                                    sql1.Append(" SELECT TOP 1 FACILITY_ID_TO FROM DELIVERY_COMMAND_ITEM WHERE FACILITY_ID_TO IS NOT NULL AND DOC_ID=@DOC_ID ");
                                    SqlParameter[] param2 = new SqlParameter[]{
                                        new SqlParameter("@DOC_ID",header.BASE_ENTRY)
                                    };
                                    object obj1 = dal.ExecuteScalar(sql1.ToString(), param2, conn, tran);
                                    if (obj1 != null)
                                    {
                                        facilityId = obj1.ToString();
                                    }
                                }

                                // The fallback takes two steps. The delivery's movement type,
                                // looked up for the sending store, gives MOVEMENT_TYPE_ID_TO. That
                                // movement type, looked up for the receiving store, gives the
                                // facility whose type matches its TOFACILITY_TYPE_ID. Either
                                // lookup may return null and leave the values as they were.
                                if (string.IsNullOrEmpty(facilityId))
                                {
                                    MovementTypeModel move = facilityDataTByMoveType(header.MOVEMENT_TYPE_ID, header.PRODUCT_STORE_ID);
                                    if (move != null)
                                    {
                                        facilityId1 = move.FACILITY_ID;
                                        movementTypeIdTo = move.MOVEMENT_TYPE_ID_TO;
                                    }

                                    MovementTypeModel move2 = facilityDataTByMoveType(movementTypeIdTo, header.PRODUCT_STORE_ID_TO);
                                    if (move2 != null)
                                    {
                                        facilityId = move2.FACILITY_ID;
                                    }
                                }
                            }

                            // A receive line cannot be written without a facility, so an
                            // unresolved facility rolls back the delivery rows already inserted in
                            // this transaction.
                            if (string.IsNullOrEmpty(facilityId))
                            {
                                tran.Rollback();
                                returnModel.flag = "F";
                                returnModel.msg = "收货仓库为空.";
                                return returnModel;
                            }

                            // Each receive line copies its delivery line one to one. It keeps the
                            // same LINE_NO, and BASE_ENTRY and BASE_LINE_NO point at the delivery
                            // document and line.
                            ReceiveCommandItemModel receiveItem = new ReceiveCommandItemModel();
                            receiveItem.DOC_ID = receiveHeader.DOC_ID;
                            receiveItem.BASE_ENTRY = item.DOC_ID;
                            receiveItem.BASE_LINE_NO = item.LINE_NO;
                            receiveItem.LINE_NO = item.LINE_NO;
                            receiveItem.QUANTITY = item.QUANTITY;
                            receiveItem.PRODUCT_ID = item.PRODUCT_ID;
                            receiveItem.FACILITY_ID = facilityId;
                            receiveItem.FACILITY_ID_FROM = item.FACILITY_ID_TO;
                            receiveItem.PRICE = item.PRICE;
                            receiveItem.MINOR_UNIT = item.MINOR_UNIT;
                            receiveItem.BATCH_ID = item.BATCH_ID;
                            receiveItem.CREATED_STAMP = receiveHeader.CREATED_STAMP;
                            receiveItem.UPDATED_STAMP = receiveItem.CREATED_STAMP;
                            receiveItem.PRIMARY_UNIT = item.PRIMARY_UNIT;
                            // Nothing has been received yet, so RECEIVE_QUANTITY starts at 0 while
                            // QUANTITY carries the delivered amount.
                            receiveItem.RECEIVE_QUANTITY = 0;
                            receiveItem.IS_SYNC = "0";
                            // The box ID is kept both as BOX_ID and as BASE_BOX_ID, which links
                            // the receive line to the matching delivery box.
                            receiveItem.BASE_BOX_ID = item.BOX_ID;
                            receiveItem.BOX_ID = item.BOX_ID;
                            receiveItem.MEMO = item.MEMO;
                            receiveItem.MINOR_QUANTITY = item.MINOR_QUANTITY;
                            receiveItem.DELIVERY_QUANTITY = item.DELIVERY_QUANTITY;

                            receiveItems.Add(receiveItem);
                        }

                        // Boxes are optional. A null box list produces an empty list, and
                        // insertReceiveCommandData then writes no box rows.
                        List<ReceiveCommandBoxModel> receiveBoxs = new List<ReceiveCommandBoxModel>();
                        if (boxs != null)
                        {
                            foreach (DeliveryBoxModel item in boxs)
                            {
                                ReceiveCommandBoxModel receiveBox = new ReceiveCommandBoxModel();
                                receiveBox.DOC_ID = receiveHeader.DOC_ID;
                                receiveBox.BOX_ID = item.BOX_ID;
                                receiveBox.BASE_BOX_ID = item.BOX_ID;
                                receiveBox.CARRY_BOX = item.CARRY_BOX;
                                receiveBox.WEIGHT = item.WEIGHT;
                                receiveBox.BOX_WEIGHT = item.BOX_WEIGHT;
                                receiveBox.BASE_ENTRY = item.DOC_ID;
                                receiveBox.IS_SYNC = "0";
                                // Each receive box is assigned to the receiving store and takes
                                // the header's creation time for both stamps.
                                receiveBox.PRODUCT_STORE_ID = receiveHeader.PRODUCT_STORE_ID;
                                receiveBox.CREATED_STAMP = receiveHeader.CREATED_STAMP;
                                receiveBox.UPDATED_STAMP = receiveHeader.CREATED_STAMP;

                                receiveBoxs.Add(receiveBox);
                            }
                        }

                        message = null;
                        // Any insert that does not affect exactly one row makes this false and
                        // rolls back everything written so far in the transaction.
                        bool res = insertReceiveCommandData(receiveHeader, receiveItems, receiveBoxs, tran, conn, ref message);
                        if (!res)
                        {
                            tran.Rollback();
                            returnModel.flag = "F";
                            returnModel.msg = message;
                            return returnModel;
                        }
                    }

                    message = null;
                    // For deliveries made against a command, the command header's IS_SYNC is reset
                    // to "0". This runs even when nothing was inserted above.
                    if (!string.IsNullOrEmpty(header.BASE_ENTRY))
                    {
                        bool res = updateDeliveryCommand(header.BASE_ENTRY, tran, conn, ref message);
                        if (!res)
                        {
                            tran.Rollback();
                            returnModel.flag = "F";
                            returnModel.msg = message;
                            return returnModel;
                        }
                    }

                    // The commit happens only after every step above has succeeded.
                    tran.Commit();
                    dal.Close();

                    returnModel.flag = "S";
                    returnModel.msg = "保存成功.";
                }
                catch (Exception e)
                {
                    // An unexpected exception rolls back the whole delivery. The finally block
                    // then closes the DataBase connection again.
                    returnModel.msg = e.Message;
                    tran.Rollback();
                    dal.Close();
                    returnModel.flag = "F";
                    return returnModel;
                }
                finally
                {
                    // Close runs on every path out of the transaction block, including the early
                    // returns after a rollback.
                    dal.Close();
                }
            }

            // Only the success path reaches this line; every failure has already returned from
            // inside the block.
            return returnModel;
        }

        /// <summary>
        /// 插入配送数据
        /// </summary>
        /// <param name="header">头档</param>
        /// <param name="items">明细档</param>
        /// <param name="boxs">箱档</param>
        /// <param name="tran">事务</param>
        /// <param name="conn">数据库连接</param>
        /// <param name="message">异常信息</param>
        /// <returns>true/false</returns>
        private bool insertDeliveryData(DeliveryHeaderModel header, List<DeliveryItemModel> items, List<DeliveryBoxModel> boxs, SqlTransaction tran, SqlConnection conn, ref string message)
        {
            // Writes the delivery header, each item and each box on the caller's connection and
            // transaction. On the way it sets every item's source FACILITY_ID and marks the parent
            // command lines as out of stock and delivered. It returns false on the first problem.
            // The caller must then roll back, because earlier inserts in the same transaction are
            // not undone here.
            try
            {
                DataBase dal = new DataBase();

                //插入单头数据
                string paraSql = null;
                SqlParameter[] paras = new SqlParameter[0];
                // DataConvert builds an INSERT covering only the header's non-null properties. The
                // statement must affect exactly one row, and any other count fails with message
                // left as the caller set it.
                bool flagHeader = DataConvert<DeliveryHeaderModel>(header, ref paraSql, ref paras, "DELIVERY_HEADER");
                int flagHeadResult = dal.updateData(paraSql, paras, conn, tran);
                if (flagHeadResult != 1)
                {
                    return false;
                }

                paraSql = null;
                paras = null;

                string sfacilityId = null;
                // Items are processed in list order. Each item is validated, given its source
                // facility and inserted before the next one is looked at.
                foreach (DeliveryItemModel item in items)
                {
                    // A source facility supplied by the caller must belong to the sending store,
                    // both by ownership and through PRODUCT_STORE_FACILITY. A count of 0, or no
                    // scalar at all, rejects the delivery.
                    if (!string.IsNullOrEmpty(item.FACILITY_ID))
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.Append(" SELECT COUNT(1) ");
                        sql.Append(" FROM FACILITY F ");
                        sql.Append(" INNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID = PS.OWNER_PARTY_ID ");
                        sql.Append(" INNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID = F.FACILITY_ID ");
                        sql.Append(" AND PS.PRODUCT_STORE_ID = PSF.PRODUCT_STORE_ID ");
                        sql.Append(" WHERE PS.PRODUCT_STORE_ID =@PRODUCT_STORE_ID ");
                        sql.Append(" AND F.FACILITY_ID=@FACILITY_ID ");
                        SqlParameter[] paras2 = new SqlParameter[]{
                            new SqlParameter("@PRODUCT_STORE_ID",header.PRODUCT_STORE_ID),
                            new SqlParameter("@FACILITY_ID",item.FACILITY_ID)
                        };
                        object obj = null;
                        obj = dal.ExecuteScalar(sql.ToString(), paras2, conn, tran);
                        if (obj != null)
                        {
                            if (Convert.ToInt32(obj) == 0)
                            {
                                message = "移库计划出库仓库不是本门仓库,不能移库.";
                                return false;
                            }
                        }
                        else
                        {
                            message = "出库仓库不是本门仓库,不能移库.";
                            return false;
                        }
                    }
                    // sfacilityId caches the first source facility that had to be looked up. Items
                    // that bring their own FACILITY_ID never set the cache.
                    if (string.IsNullOrEmpty(sfacilityId))
                    {
                        if (string.IsNullOrEmpty(item.FACILITY_ID))
                        {
                            // The first lookup source is the FACILITY_ID of a line on the parent
                            // command that already has a FACILITY_ID_TO.
                            if (!string.IsNullOrEmpty(item.BASE_ENTRY))
                            {
                                StringBuilder sql = new StringBuilder();
                                sql.Append(" SELECT TOP 1 FACILITY_ID FROM DELIVERY_COMMAND_ITEM WHERE FACILITY_ID_TO IS NOT NULL AND DOC_ID=@DOC_ID ");
                                SqlParameter[] param2 = new SqlParameter[]{
                                    new SqlParameter("@DOC_ID",header.BASE_ENTRY)
                                };
                                object obj1 = dal.ExecuteScalar(sql.ToString(), param2, conn, tran);
                                if (obj1 != null)
                                {
                                    sfacilityId = obj1.ToString();
                                    item.FACILITY_ID = sfacilityId;
                                }
                            }

                            // Next, the source facility is the sending store's facility whose type
                            // matches the movement type's FROMFACILITY_TYPE_ID. Finding none ends
                            // the whole delivery with an error.
                            if (string.IsNullOrEmpty(sfacilityId))
                            {
                                StringBuilder sql = new StringBuilder();
                                sql.Append(" SELECT F.FACILITY_ID ");
                                sql.Append(" FROM MOVEMENT_TYPE MT ");
                                sql.Append(" INNER JOIN ");
                                sql.Append(" ( ");
                                sql.Append(" \tSELECT F.FACILITY_ID,F.FACILITY_NAME,F.FACILITY_TYPE_ID ");
                                sql.Append(" \tFROM FACILITY F ");
                                sql.Append(" \tINNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID = PS.OWNER_PARTY_ID ");
                                sql.Append(" \tINNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID = F.FACILITY_ID ");
                                sql.Append(" \tAND PS.PRODUCT_STORE_ID = PSF.PRODUCT_STORE_ID ");
                                sql.Append(" \tWHERE PS.PRODUCT_STORE_ID =@PRODUCT_STORE_ID ");
                                sql.Append(" ) F ON MT.FROMFACILITY_TYPE_ID=F.FACILITY_TYPE_ID ");
                                sql.Append(" WHERE MT.MOVEMENT_TYPE_ID=@MOVEMENT_TYPE_ID ");
                                SqlParameter[] param2 = new SqlParameter[]{
                            new SqlParameter("@PRODUCT_STORE_ID",header.PRODUCT_STORE_ID),
                            new SqlParameter("@MOVEMENT_TYPE_ID",header.MOVEMENT_TYPE_ID)
                        };
                                object obj2 = dal.ExecuteScalar(sql.ToString(), param2, conn, tran);
                                if (obj2 != null)
                                {
                                    sfacilityId = obj2.ToString();
                                    item.FACILITY_ID = sfacilityId;
                                }
                                else
                                {
                                    message = "出库仓库为空,不能移库.";
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Once a facility has been looked up, every later item is given it,
                        // replacing any FACILITY_ID the item carried after that value passed the
                        // ownership check above.
                        item.FACILITY_ID = sfacilityId;
                    }

                    // This last guard ensures that no item is inserted without a source facility,
                    // whichever path was taken above.
                    if (string.IsNullOrEmpty(item.FACILITY_ID))
                    {
                        message = "出库仓库为空,不能移库.";
                        return false;
                    }

                    paraSql = null;
                    paras = new SqlParameter[0];
                    // paras is reset to an empty array before each conversion. DataConvert
                    // replaces both ref values in any case.
                    bool flagItem = DataConvert<DeliveryItemModel>(item, ref paraSql, ref paras, "DELIVERY_ITEM");
                    int flagItemResult = dal.updateData(paraSql, paras, conn, tran);
                    if (flagItemResult != 1)
                    {
                        return false;
                    }
                }
                // The second pass runs only after all items were inserted. It updates the parent
                // command lines and gathers the product IDs of items that came from a command.
                string sproductIdUpdateStr = "";
                foreach (DeliveryItemModel item in items)
                {
                    // The test is != null, so a BASE_ENTRY that is an empty string still runs this
                    // update, while the product collection below needs a non-empty BASE_ENTRY.
                    if (header.BASE_ENTRY != null)
                    {
                        //将缺货商品的标志设为1
                        if (item.MEMO == "缺货")
                        {
                            // Items whose memo says out of stock (缺货) have MEMO set to '1' on
                            // every parent command line for the same product. The affected row
                            // count is not checked.
                            StringBuilder sql = new StringBuilder();
                            sql.Append(" UPDATE DELIVERY_COMMAND_ITEM SET  MEMO='1' WHERE DOC_ID=@DOC_ID  and PRODUCT_ID =@PRODUCT_ID ");
                            SqlParameter[] param1 = new SqlParameter[]{
                            new SqlParameter("@DOC_ID",header.BASE_ENTRY),
                            new SqlParameter("@PRODUCT_ID",item.PRODUCT_ID)
                        };
                            dal.updateData(sql.ToString(), param1, conn, tran);
                        }
                    }
                    // Product IDs are joined with commas. Items "P1", "P2" and "P3" give
                    // "P1,P2,P3", which is split again below.
                    if (!string.IsNullOrEmpty(item.BASE_ENTRY) && !string.IsNullOrEmpty(item.PRODUCT_ID))
                    {
                        if ("".Equals(sproductIdUpdateStr))
                        {
                            sproductIdUpdateStr += item.PRODUCT_ID;
                        }
                        else
                        {
                            sproductIdUpdateStr = sproductIdUpdateStr + "," + item.PRODUCT_ID;
                        }
                    }

                }
                //更新配送指令明细档的状态
                try
                {
                    // Splitting an empty string gives one empty element. With no collected
                    // products, the update below is bound to a single empty product ID.
                    string[] productIds = sproductIdUpdateStr.Split(',');

                    if (header.BASE_ENTRY != null)
                    {
                        StringBuilder sql = new StringBuilder();
                        string ps_status = "2";
                        string is_sync = "0";
                        List<SqlParameter> param1 = new List<SqlParameter>{
                            new SqlParameter("@DOC_ID",header.BASE_ENTRY),
                            new SqlParameter("@PS_STATUS",ps_status),
                            new SqlParameter("@IS_SYNC",is_sync)
                        };
                        string[] productParamNames = new string[productIds.Length];
                        // Each product gets its own numbered parameter instead of being placed in
                        // the SQL text. Two IDs produce @PRODUCT_ID0 and @PRODUCT_ID1 and the
                        // clause IN (@PRODUCT_ID0,@PRODUCT_ID1).
                        for (int i = 0; i < productIds.Length; i++)
                        {
                            productParamNames[i] = "@PRODUCT_ID" + i;
                            param1.Add(new SqlParameter(productParamNames[i], productIds[i]));
                        }
                        // Matching command lines get PS_STATUS 2 and IS_SYNC "0". The other
                        // queries in this file select only lines whose PS_STATUS is NULL, so those
                        // lines drop out of them.
                        sql.Append(" UPDATE DELIVERY_COMMAND_ITEM SET  PS_STATUS=@PS_STATUS ,  IS_SYNC=@IS_SYNC   WHERE DOC_ID=@DOC_ID  and PRODUCT_ID in (" + string.Join(",", productParamNames) + ") ");
                        dal.updateData(sql.ToString(), param1.ToArray(), conn, tran);
                    }
                }
                catch (Exception e1)
                {
                    // A failure in the status update is reported through message and ends the
                    // insert with false. The outer catch is not reached.
                    message = e1.Message;
                    return false;
                }


                //插入箱档数据
                if (boxs != null)
                {
                    // Boxes are inserted last and each one must affect exactly one row. paraSql
                    // and paras are overwritten by each DataConvert call.
                    foreach (DeliveryBoxModel item in boxs)
                    {
                        bool flagBox = DataConvert<DeliveryBoxModel>(item, ref paraSql, ref paras, "DELIVERY_BOX");
                        int flagBoxResult = dal.updateData(paraSql, paras, conn, tran);
                        if (flagBoxResult != 1)
                        {
                            return false;
                        }
                    }
                }


            }
            catch (Exception e)
            {
                // Any exception, including one from DataConvert or a lookup, becomes false with
                // its message, leaving rollback to the caller.
                message = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 插入库存调拔记录
        /// </summary>
        /// <param name="items">库存调拔记录</param>
        /// <param name="tran">事务</param>
        /// <param name="conn">数据庫連接</param>
        /// <param name="message">異常</param>
        /// <returns></returns>
        private bool insertTransfer(List<TransferModel> items, SqlTransaction tran, SqlConnection conn, ref string message)
        {
            // Inserts each transfer record into INVENTORY_TRANSFER on the caller's transaction and
            // stops at the first insert that affects no rows. An empty list returns true without
            // touching the database.
            try
            {
                DataBase dal = new DataBase();
                foreach (TransferModel item in items)
                {
                    //插入调拨数据
                    string paraSql = null;
                    SqlParameter[] paras = new SqlParameter[0];
                    bool flagHeader = DataConvert<TransferModel>(item, ref paraSql, ref paras, "INVENTORY_TRANSFER");
                    int flagHeadResult = dal.updateData(paraSql, paras, conn, tran);
                    // Unlike the other insert helpers, any positive row count is accepted here,
                    // not only exactly 1.
                    if (flagHeadResult <= 0)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 插入收货指令
        /// </summary>
        /// <param name="header">收货指令头档</param>
        /// <param name="items">收货指令明细档</param>
        /// <param name="boxs">收货指令箱档</param>
        /// <param name="tran">事务</param>
        /// <param name="conn">数据库连接</param>
        /// <param name="message">异常信息</param>
        /// <returns>true/false</returns>
        private bool insertReceiveCommandData(ReceiveCommandHeaderModel header, List<ReceiveCommandItemModel> items, List<ReceiveCommandBoxModel> boxs, SqlTransaction tran, SqlConnection conn, ref string message)
        {
            // Writes the receive command header, its lines and its boxes with DataConvert, in that
            // order, on the caller's transaction. A false return leaves the partial rows for the
            // caller to roll back. message is set only when an exception occurs.
            try
            {
                DataBase dal = new DataBase();

                //插入单头数据
                string paraSql = null;
                SqlParameter[] paras = new SqlParameter[0];
                bool flagHeader = DataConvert<ReceiveCommandHeaderModel>(header, ref paraSql, ref paras, "RECEIVE_COMMAND_HEADER");
                int flagHeadResult = dal.updateData(paraSql, paras, conn, tran);
                // The header insert must affect exactly one row before any line is written.
                if (flagHeadResult != 1)
                {
                    return false;
                }

                paraSql = null;
                paras = null;
                // The item list comes from InsertDelivery, which always builds one receive line
                // per delivery line.
                foreach (ReceiveCommandItemModel item in items)
                {
                    bool flagItem = DataConvert<ReceiveCommandItemModel>(item, ref paraSql, ref paras, "RECEIVE_COMMAND_ITEM");
                    int flagItemResult = dal.updateData(paraSql, paras, conn, tran);
                    if (flagItemResult != 1)
                    {
                        return false;
                    }
                }

                //插入箱档数据
                if (boxs != null)
                {
                    // A null box list is tolerated and writes nothing; InsertDelivery always
                    // passes a list, possibly empty.
                    foreach (ReceiveCommandBoxModel item in boxs)
                    {
                        bool flagBox = DataConvert<ReceiveCommandBoxModel>(item, ref paraSql, ref paras, "RECEIVE_COMMAND_BOX");
                        int flagBoxResult = dal.updateData(paraSql, paras, conn, tran);
                        if (flagBoxResult != 1)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更新配送计划状态
        /// </summary>
        /// <param name="docId">配送计划ID</param>
        /// <param name="tran">事务</param>
        /// <param name="conn">数据库连接</param>
        /// <param name="message">异常消息</param>
        /// <returns>true/false</returns>
        private bool updateDeliveryCommand(string docId, SqlTransaction tran, SqlConnection conn, ref string message)
        {
            // Confirms that the delivery command exists and then resets its IS_SYNC to "0" inside
            // the caller's transaction. It returns false, with message unset, when the command is
            // missing or the update does not touch exactly one row.
            DataBase dal = new DataBase();

            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT * FROM DELIVERY_COMMAND_HEADER WHERE DOC_ID=@DOC_ID ");
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId)
                };
                // The header row is read into a DeliveryItemModel list only to test whether it
                // exists; none of its values are used.
                List<DeliveryItemModel> list = dal.GetDataSql<DeliveryItemModel>(sql.ToString(), param);

                if (list == null || list.Count <= 0)
                {
                    return false;
                }

                //更新配送计划头同步状态
                sql.Clear();
                // Only the synchronization flag changes here. DOC_STATUS and STATUS are left as
                // they were.
                sql.Append(" UPDATE DELIVERY_COMMAND_HEADER SET  IS_SYNC=@IS_SYNC WHERE DOC_ID=@DOC_ID ");
                SqlParameter[] param1 = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId),
                    new SqlParameter("@IS_SYNC","0")
                };
                int flag = dal.updateData(sql.ToString(), param1, conn, tran);
                // DOC_ID should identify exactly one header, so any other row count is treated as
                // a failure.
                if (flag != 1)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <typeparam name="T">实体</typeparam>
        /// <param name="t"></param>
        /// <param name="sql"></param>
        /// <param name="paras"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private bool DataConvert<T>(T t, ref string sql, ref SqlParameter[] paras, string tableName)
        {
            // Builds a parameterized INSERT for tableName from the public properties of T.
            // Properties that are null at the time of the call are left out, so those columns take
            // their database defaults. Property names must match column names exactly. The method
            // always returns true; failures appear only when the SQL runs.
            Type type = typeof(T);

            // Properties come from the static type T, not the runtime type of t, so properties
            // that only a subclass declares are not written.
            System.Reflection.PropertyInfo[] properties = type.GetProperties();

            StringBuilder sqlTemp = new StringBuilder();
            sqlTemp.Append(" INSERT INTO " + tableName + " (@column) VALUES(@value) ");

            StringBuilder sqlPara = new StringBuilder();
            StringBuilder sqlValue = new StringBuilder();
            List<SqlParameter> paraList = new List<SqlParameter>();
            foreach (System.Reflection.PropertyInfo item in properties)
            {
                // The getter is called once for the test and once for the value. A header with
                // DOC_ID "D1", AMOUNT null and USER_ID "U1" contributes DOC_ID and USER_ID only.
                if (item.GetValue(t, null) != null)
                {
                    if (sqlPara.Length > 0)
                    {
                        sqlPara.Append(" ," + item.Name + " ");
                    }
                    else
                    {
                        sqlPara.Append(" " + item.Name + " ");
                    }
                    if (sqlValue.Length > 0)
                    {
                        sqlValue.Append(" ,@" + item.Name + " ");
                    }
                    else
                    {
                        sqlValue.Append(" @" + item.Name + " ");
                    }
                    SqlParameter para = new SqlParameter();
                    para.ParameterName = "@" + item.Name;
                    para.Value = item.GetValue(t, null);
                    paraList.Add(para);
                }
            }
            // The placeholders are replaced as text. The example above becomes INSERT INTO
            // DELIVERY_HEADER ( DOC_ID  ,USER_ID ) VALUES( @DOC_ID  ,@USER_ID ), with one
            // SqlParameter per name.
            sqlTemp.Replace("@column", sqlPara.ToString());
            sqlTemp.Replace("@value", sqlValue.ToString());

            // Both ref outputs are replaced, so values the caller held before the call are
            // discarded.
            sql = sqlTemp.ToString();
            paras = paraList.ToArray();

            return true;
        }
        #endregion

        #region 库存调拨
        /// <summary>
        /// 根据移动类型和门店ID获取仓库数据
        /// </summary>
        /// <param name="movementTypeId">移动类型ID</param>
        /// <param name="productStoreId">门店ID</param>
        /// <returns></returns>
        private MovementTypeModel facilityDataTByMoveType(string movementTypeId, string productStoreId)
        {
            // Finds the movement type's destination facility at a given store, meaning the
            // facility whose type equals MOVEMENT_TYPE's TOFACILITY_TYPE_ID. The first matching
            // row is returned, or null when there is none. Query errors are rethrown instead of
            // being turned into a flag, so they reach InsertDelivery's catch block.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            MovementTypeModel data = new MovementTypeModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT MT.MOVEMENT_TYPE_ID,MT.MOVEMENT_TYPE_ID_TO,MT.MOVEMENT_TYPE_NAME,F.*  ");
                sql.Append(" FROM MOVEMENT_TYPE MT ");
                sql.Append(" INNER JOIN ");
                sql.Append(" ( ");
                sql.Append(" \tSELECT F.FACILITY_ID,F.FACILITY_NAME,F.FACILITY_TYPE_ID ");
                sql.Append(" \tFROM FACILITY F ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID = PS.OWNER_PARTY_ID ");
                sql.Append(" \tINNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID = F.FACILITY_ID ");
                sql.Append(" \tAND PS.PRODUCT_STORE_ID = PSF.PRODUCT_STORE_ID ");
                sql.Append(" \tWHERE PS.PRODUCT_STORE_ID =@PRODUCT_STORE_ID ");
                // The join is on TOFACILITY_TYPE_ID. The row also carries MOVEMENT_TYPE_ID_TO,
                // which InsertDelivery uses for its second lookup.
                sql.Append(" ) F ON MT.TOFACILITY_TYPE_ID=F.FACILITY_TYPE_ID ");
                sql.Append(" WHERE MT.MOVEMENT_TYPE_ID=@MOVEMENT_TYPE_ID ");
                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                    new SqlParameter("@MOVEMENT_TYPE_ID",movementTypeId)
                };
                List<MovementTypeModel> list = dal.GetDataSql<MovementTypeModel>(sql.ToString(), param);
                // When several facilities match, the first row returned is used; the query has no
                // ORDER BY.
                if (list == null || list.Count <= 0)
                {
                    return null;
                }

                data = list[0];
            }
            catch (Exception e)
            {
                throw e;
            }

            return data;
        }
        #endregion

        #region 门店取货指令
        /// <summary>
        /// 门店取货指令数据
        /// </summary>
        /// <param name="id">门店id</param>
        /// <param name="scaleId">秤ID</param>
        /// <param name="prodCatalogId">配送品类</param>
        /// <param name="productPlanId">商品配送计划ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel StoreDeliveryCommandData(string id, string scaleId, string prodCatalogId, string productPlanId, string startTime, string endTime, ref List<StoreDeliveryCommandModel> list)
        {
            // Lists the open delivery commands the logged-in store sends to the stores of one
            // delivery plan, along with each target store's geography and brand details. A command
            // appears only if it is confirmed (DOC_STATUS '1') and open (STATUS '0') and still has
            // an unhandled line for a product in the product plan.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                List<SqlParameter> list1 = new List<SqlParameter>();

                StringBuilder sql = new StringBuilder();

                sql.Append(" SELECT DPI.PRODUCT_STORE_ID,DPI.SEQUENCE_NUM,PS.STORE_NAME,DCH.DOC_ID,DCH.MOVEMENT_TYPE_ID,DCH.CARRIER_PARTY_ID,DCH.POSTING_DATE,DCH.PS_MODE,DCH.PRODUCT_STORE_ID_TO,DCH.CARRIER_PLAN,DCH.CARRIER_MODE,DCH.CARRIER_BILLING,DCH.PS_GROUP,(CASE WHEN PS.GEO_ID IS NULL THEN '*' ELSE PS.GEO_ID END) AS GEO_ID,PS.GEO_NAME,PS.BRAND_CODE,ZPC.FX_NAME AS BRAND_NAME,PS.STORE_STATUS_ID,PS.BRAND_CODE,PS.PRODUCT_STORE_TYPE_ID  ");
                sql.Append(" FROM DELIVERY_PLAN_ITEM DPI ");
                sql.Append(" INNER JOIN PRODUCT_STORE PS ON DPI.PRODUCT_STORE_ID=PS.PRODUCT_STORE_ID  ");
                sql.Append(" INNER JOIN DELIVERY_COMMAND_HEADER DCH ON DCH.PRODUCT_STORE_ID_TO=DPI.PRODUCT_STORE_ID  ");
                sql.Append(" LEFT  JOIN ZDEV_PARAM_CONTENT ZPC ON ZPC.FX_CODE=PS.BRAND_CODE AND ZPC.FL_CODE='1003' ");
                // A command qualifies only when at least one of its lines has PS_STATUS NULL and
                // that line's product belongs to plan @PLAN_ID.
                sql.Append(" WHERE EXISTS (SELECT 1 FROM DELIVERY_COMMAND_ITEM DCI ");
                sql.Append("  WHERE EXISTS( SELECT DPPI.PRODUCT_ID FROM DELIVERY_PLAN_PRODUCT_ITEM DPPI  ");
                sql.Append(" WHERE DPPI.PRODUCT_ID = DCI.PRODUCT_ID AND DPPI.PLAN_ID =@PLAN_ID) AND DCI.DOC_ID = DCH.DOC_ID  AND DCI.PS_STATUS IS NULL) ");
                // The target store's plan entry must be enabled, and the command must belong to
                // the requested catalog and to the store held in UserLoginModel.
                sql.Append(" AND DPI.ENABLED='Y' AND DCH.DOC_STATUS='1' AND DCH.STATUS='0' ");
                sql.Append(" AND DPI.DOC_ID=@DOC_ID AND DCH.PROD_CATALOG_ID=@PROD_CATALOG_ID ");
                sql.Append(" AND DCH.PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");

                // The time window is applied only when both bounds are given, and it is half-open.
                // From "2024-01-01" to "2024-01-02" covers exactly one day of CREATED_STAMP. A
                // bound that Convert.ToDateTime cannot parse throws and is reported as "F".
                if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
                {
                    sql.Append(" AND DCH.CREATED_STAMP >=@StartTime ");
                    sql.Append(" AND DCH.CREATED_STAMP <@EndTime ");
                    list1.Add(new SqlParameter("@StartTime", Convert.ToDateTime(startTime)));
                    list1.Add(new SqlParameter("@EndTime", Convert.ToDateTime(endTime)));
                }
                // Rows follow the plan's sequence, and within one target store the newest command
                // comes first.
                sql.Append(" ORDER BY DPI.SEQUENCE_NUM ASC,DCH.CREATED_STAMP DESC ");

                DataBase dal = new DataBase();
                list1.Add(new SqlParameter("@PLAN_ID", productPlanId));
                list1.Add(new SqlParameter("@DOC_ID", id));
                list1.Add(new SqlParameter("@PROD_CATALOG_ID", prodCatalogId));
                list1.Add(new SqlParameter("@PRODUCT_STORE_ID", UserLoginModel.PRODUCT_STORE_ID));
                SqlParameter[] sqlPara = list1.ToArray();
                list = dal.GetDataSql<StoreDeliveryCommandModel>(sql.ToString(), sqlPara);

                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 门店取货指令单删除
        /// </summary>
        /// <param name="docId">门店取货指令ID</param>
        /// <param name="productId">商品ID</param>
        /// <param name="userId">当前操作人ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel UpdateDeliveryCommandPlan(string docId, string productId, string userId, ref string isRefresh)
        {
            // Removes one product from a delivery command by marking its line PS_STATUS 1. When
            // every line of the command is then marked, the whole command is cancelled and
            // isRefresh is set to "1" so the caller can reload. Only commands that are confirmed
            // and open may be changed.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                DataBase dal = new DataBase();
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT * FROM DELIVERY_COMMAND_HEADER WHERE DOC_ID=@DOC_ID ");
                SqlParameter[] param2 = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId)
                };
                List<DeliveryCommandHeaderModel> listz = dal.GetDataSql<DeliveryCommandHeaderModel>(sql.ToString(), param2);

                if (listz == null || listz.Count <= 0)
                {
                    returnModel.flag = "F";
                    returnModel.msg = "没有查询到对应的配送计划.";
                    return returnModel;
                }
                else
                {
                    if (string.IsNullOrEmpty(listz[0].DOC_STATUS))
                    {
                        returnModel.flag = "F";
                        returnModel.msg = docId + ":单据状态为空.";
                        return returnModel;
                    }
                    else
                    {
                        // As in InsertDelivery, an empty STATUS counts as "0". A command that is
                        // not confirmed, or not open, is refused before anything is written.
                        string status = string.IsNullOrEmpty(listz[0].STATUS) ? "0" : listz[0].STATUS;
                        if (!listz[0].DOC_STATUS.Equals(Convert.ToInt32(CommonMethod.DocStatus.Confirm).ToString()) || !status.Equals(Convert.ToInt32(CommonMethod.BusinessStatus.Open).ToString()))
                        {
                            returnModel.flag = "F";
                            returnModel.msg = "配送计划单 " + docId + ":单据不是确定状态或操作不是未清状态.";
                            return returnModel;
                        }
                    }
                }

                sql.Clear();
                // UPDATED_STAMP is sent as text in "yyyy-MM-dd HH:mm:ss" form. The update runs
                // without a transaction and must touch exactly one line.
                sql.Append("UPDATE DELIVERY_COMMAND_ITEM SET PS_STATUS=@PS_STATUS , IS_SYNC=@IS_SYNC ,UPDATED_STAMP=@UPDATED_STAMP WHERE DOC_ID=@DOC_ID and PRODUCT_ID=@PRODUCT_ID");
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId),
                    new SqlParameter("@PS_STATUS",1),
                    new SqlParameter("@IS_SYNC","0"),
                    new SqlParameter("@UPDATED_STAMP",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SqlParameter("@PRODUCT_ID",productId)
                };
                int flag = dal.updateData(sql.ToString(), param);
                // A row count other than 1 means the product has no line, or more than one line,
                // on this command, and nothing further is attempted.
                if (flag != 1)
                {
                    returnModel.flag = "F";
                    returnModel.msg = "操作失败.";
                    return returnModel;
                }

                //如果子单全部删除了，则作废父单
                sql.Clear();
                // The two counts are compared to decide whether the command still has anything to
                // deliver. Rows are read into DeliveryCommandHeaderModel only so they can be
                // counted.
                sql.Append(" SELECT * FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID=@DOC_ID and PS_STATUS=1 ");
                SqlParameter[] param1 = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId)
                };
                List<DeliveryCommandHeaderModel> list = dal.GetDataSql<DeliveryCommandHeaderModel>(sql.ToString(), param1);

                StringBuilder sql1 = new StringBuilder();
                sql1.Append(" SELECT * FROM DELIVERY_COMMAND_ITEM WHERE DOC_ID=@DOC_ID ");
                SqlParameter[] param111 = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId)
                };
                List<DeliveryCommandHeaderModel> list1 = dal.GetDataSql<DeliveryCommandHeaderModel>(sql1.ToString(), param111);

                // For example, a command with 3 lines of which 2 were already removed reaches 3 ==
                // 3 after this call, so the header is set to the Cancel status. With 1 removed
                // line the counts are 2 and 3, and the command stays open.
                if (list.Count == list1.Count)
                {
                    sql.Clear();
                    sql.Append(" UPDATE DELIVERY_COMMAND_HEADER SET DOC_STATUS=@DOC_STATUS , IS_SYNC=@IS_SYNC , UPDATE_USER_ID=@UPDATE_USER_ID,UPDATED_STAMP=@UPDATED_STAMP WHERE DOC_ID=@DOC_ID ");
                    SqlParameter[] param12 = new SqlParameter[]{
                        new SqlParameter("@DOC_ID",docId),
                        new SqlParameter("@DOC_STATUS",Convert.ToInt32(CommonMethod.DocStatus.Cancel).ToString()),
                        new SqlParameter("@IS_SYNC","0"),
                        new SqlParameter("@UPDATE_USER_ID",userId),
                        new SqlParameter("@UPDATED_STAMP",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                    };
                    int flag1 = dal.updateData(sql.ToString(), param12);
                    if (flag1 != 1)
                    {
                        returnModel.flag = "F";
                        returnModel.msg = "操作失败.";
                        return returnModel;
                    }
                    // isRefresh is written only when the command was cancelled. Otherwise it keeps
                    // the caller's value.
                    isRefresh = "1";
                }
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 通过id查询门店取货指令子单详情数据
        /// </summary>
        /// <param name="docId">取货指令单ID</param>
        /// <param name="planId">配送计划ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryCommandItemDataById(string docId, string scaleId, string planId, ref List<DeliveryCommandItemDtlModel> items)
        {
            // Returns the lines of one delivery command that are still unhandled (PS_STATUS NULL)
            // and whose product belongs to the given plan, in plan sequence order. Each line
            // carries its product name, sale price and unit descriptions, and DELIVERY_PRICE is
            // the constant 1.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                DataBase dal = new DataBase();

                #region 数据查询
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT DCI.*, P.PRODUCT_NAME,DCI.PS_STATUS,P.SALE_PRICE,P.SALE_UNIT,U.DESCRIPTION AS UNIT_DESC,UP.DESCRIPTION AS P_UNIT_DESC,  ");
                sql.Append(" 1 AS DELIVERY_PRICE,DPPI.SEQUENCE_NUM, P.PRODUCT_TYPE_ID ");
                sql.Append(" FROM DELIVERY_COMMAND_HEADER DCH  INNER JOIN DELIVERY_COMMAND_ITEM  DCI ON DCI.DOC_ID = DCH.DOC_ID  LEFT JOIN PRODUCT P  ON P.PRODUCT_ID = DCI.PRODUCT_ID  ");
                // The inner join on DELIVERY_PLAN_PRODUCT_ITEM drops lines whose product is not in
                // any plan item. Combined with the PLAN_ID filter, only the requested plan's
                // products remain.
                sql.Append(" LEFT  JOIN UOM U ON U.UOM_ID = DCI.MINOR_UNIT  LEFT  JOIN UOM UP ON UP.UOM_ID = P.SALE_UNIT INNER  JOIN DELIVERY_PLAN_PRODUCT_ITEM DPPI ON DPPI.PRODUCT_ID = P.PRODUCT_ID ");
                sql.Append(" WHERE DCI.DOC_ID=@DOC_ID  AND DCI.PS_STATUS IS NULL AND DPPI.PLAN_ID=@PLAN_ID ");
                sql.Append(" ORDER BY DPPI.SEQUENCE_NUM ASC ");
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId),
                    new SqlParameter("@PLAN_ID",planId)
                };
                items = dal.GetDataSql<DeliveryCommandItemDtlModel>(sql.ToString(), param);


                #endregion

                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 通过id查询门店取货指令子单详情数据
        /// </summary>
        /// <param name="docId">取货指令单ID</param>
        /// <param name="planId">配送计划ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryCommandItemDataById2(string docId, string scaleId, string planId, ref List<DeliveryCommandItemDtlModel> items)
        {
            // Same line query as DeliveryCommandItemDataById, with extra header fields and the
            // target store's GEO_NAME. It also applies the same spacing of two-character product
            // names as ProductData.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                DataBase dal = new DataBase();

                #region 数据查询
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT  DCI.*, CASE WHEN len(P.PRODUCT_NAME) = 2 THEN LEFT(P.PRODUCT_NAME,1)+' '+right(P.PRODUCT_NAME,1)  ELSE P.PRODUCT_NAME END as PRODUCT_NAME,DCI.PS_STATUS,P.SALE_PRICE,P.SALE_UNIT,U.DESCRIPTION AS UNIT_DESC,UP.DESCRIPTION AS P_UNIT_DESC,  ");
                sql.Append(" 1.00 AS DELIVERY_PRICE,DPPI.SEQUENCE_NUM  , DCH.PS_MODE,DCH.PS_GROUP,DCH.CARRIER_PLAN,DCH.CARRIER_MODE, DCH.CARRIER_BILLING,PS.GEO_NAME, P.PRODUCT_TYPE_ID   ");
                sql.Append(" FROM DELIVERY_COMMAND_HEADER DCH  INNER JOIN DELIVERY_COMMAND_ITEM  DCI ON DCI.DOC_ID = DCH.DOC_ID  LEFT JOIN PRODUCT P  ON P.PRODUCT_ID = DCI.PRODUCT_ID  LEFT JOIN PRODUCT_STORE PS ON PS.PRODUCT_STORE_ID=DCH.PRODUCT_STORE_ID_TO");
                sql.Append(" LEFT  JOIN UOM U ON U.UOM_ID = DCI.MINOR_UNIT  LEFT  JOIN UOM UP ON UP.UOM_ID = P.SALE_UNIT INNER  JOIN DELIVERY_PLAN_PRODUCT_ITEM DPPI ON DPPI.PRODUCT_ID = P.PRODUCT_ID ");
                sql.Append(" WHERE DCI.DOC_ID=@DOC_ID  AND DCI.PS_STATUS IS NULL AND DPPI.PLAN_ID=@PLAN_ID");
                sql.Append(" ORDER BY DPPI.SEQUENCE_NUM ASC ");
                // Null IDs are sent as empty strings rather than null parameter values.
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId ?? ""),
                    new SqlParameter("@PLAN_ID",planId ?? "")
                };
                items = dal.GetDataSql<DeliveryCommandItemDtlModel>(sql.ToString(), param);
                #endregion
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                // Only this query logs its failure; the message is also returned in msg.
                logger.Error("DeliveryCommandItemDataById---" + e.Message);
                return returnModel;
            }
        }

        /// <summary>
        /// 门店取货指令定重
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel TareWeightData(string productStoreId, string orderType, ref TareWeightModel model)
        {
            // Reads the fixed tare weight configured for a store and order type from DLL_CONSTANT.
            // A store without its own value falls back to the row whose STORE_ID is 'DEFAULT'.
            // model is set to null when neither row exists. Its WEIGHT is null when the default
            // row's value is empty.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT CONSTANT_VALUE ");
                sql.Append(" FROM DLL_CONSTANT ");
                sql.Append(" WHERE STORE_ID=@STORE_ID ");
                sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@STORE_ID",productStoreId),
                    new SqlParameter("@CONSTANT_NAME",orderType)
                };
                DataBase dal = new DataBase();
                List<DllConstantModel> list = null;
                list = dal.GetDataSql<DllConstantModel>(sql.ToString(), param);
                // A store-specific row wins only if its value is non-empty. A row holding an empty
                // value falls through to the 'DEFAULT' lookup, just like a missing row.
                if (list != null && list.Count > 0)
                {
                    if (!string.IsNullOrEmpty(list[0].CONSTANT_VALUE))
                    {
                        model = new TareWeightModel();
                        // Convert.ToDecimal parses the stored text, so a value such as "0.35"
                        // becomes 0.35m. Text that is not a number throws and is reported as "F".
                        model.WEIGHT = Convert.ToDecimal(list[0].CONSTANT_VALUE);
                    }
                    else
                    {
                        // This branch repeats the default lookup used by the outer else, for a
                        // store row that exists but has no value.
                        sql.Clear();
                        sql.Append(" SELECT CONSTANT_VALUE ");
                        sql.Append(" FROM DLL_CONSTANT ");
                        sql.Append(" WHERE STORE_ID=@STORE_ID ");
                        sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                        param = new SqlParameter[] { 
                            new SqlParameter("@STORE_ID","DEFAULT"),
                            new SqlParameter("@CONSTANT_NAME",orderType)
                        };
                        list = null;
                        list = dal.GetDataSql<DllConstantModel>(sql.ToString(), param);
                        if (list != null && list.Count > 0)
                        {
                            // Unlike the store row, a default row with an empty value still
                            // produces a model, just with WEIGHT left null.
                            model = new TareWeightModel();
                            if (string.IsNullOrEmpty(list[0].CONSTANT_VALUE))
                            {
                                model.WEIGHT = null;
                            }
                            else
                            {
                                model.WEIGHT = Convert.ToDecimal(list[0].CONSTANT_VALUE);
                            }
                        }
                        else
                        {
                            // With no default row either, model is null, which is how callers can
                            // tell that no tare is configured.
                            model = null;
                        }
                    }
                }
                else
                {
                    // This is the path for a store with no row at all; it behaves exactly like the
                    // empty-value branch above.
                    sql.Clear();
                    sql.Append(" SELECT CONSTANT_VALUE ");
                    sql.Append(" FROM DLL_CONSTANT ");
                    sql.Append(" WHERE STORE_ID=@STORE_ID ");
                    sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                    param = new SqlParameter[] { 
                            new SqlParameter("@STORE_ID","DEFAULT"),
                            new SqlParameter("@CONSTANT_NAME",orderType)
                        };
                    list = null;
                    list = dal.GetDataSql<DllConstantModel>(sql.ToString(), param);
                    if (list != null && list.Count > 0)
                    {
                        model = new TareWeightModel();
                        if (string.IsNullOrEmpty(list[0].CONSTANT_VALUE))
                        {
                            model.WEIGHT = null;
                        }
                        else
                        {
                            model.WEIGHT = Convert.ToDecimal(list[0].CONSTANT_VALUE);
                        }
                    }
                    else
                    {
                        model = null;
                    }
                }

                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel ProductCategoryData(ref List<ZdevParamContent> list)
        {
            // Returns the parameter rows with FL_CODE '1002' and FL_REMARK 'A', ordered by code.
            // These are the categories whose FX_CODE ProductData filters products by.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT * FROM ZDEV_PARAM_CONTENT WHERE FL_CODE='1002' AND FL_REMARK='A' ORDER BY FX_CODE ");

                DataBase dal = new DataBase();
                // The query has no placeholders, so null is passed instead of a parameter array.
                list = dal.GetDataSql<ZdevParamContent>(sql.ToString(), null);
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }
        #endregion

        #region 手动配送
        /// <summary>
        /// 手动配送查询有效配送发货单
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="heasders">配送发货单集合</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryCommandData(string productStoreId, string startTime, string endTime, ref List<DeliveryCommandHeaderDtlModel> heasders)
        {
            // Lists the goods-delivery commands sent by a store that are confirmed, open and still
            // have at least one unhandled line. The newest come first, and each row includes the
            // target store's name and details, the movement type name and the catalog name.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                #region 数据查询
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT  DCH.PS_MODE,DCH.PS_GROUP,DCH.CARRIER_PLAN,DCH.CARRIER_MODE, DCH.CARRIER_BILLING, DCH.DOC_ID,DCH.POSTING_DATE,DCH.CREATED_STAMP,DCH.PRODUCT_STORE_ID,DCH.PRODUCT_STORE_ID_TO,PS.STORE_NAME AS STORE_NAME_TO,DCH.MOVEMENT_TYPE_ID,DCH.CARRIER_PARTY_ID,");
                sql.Append("MT.MOVEMENT_TYPE_NAME,PC.CATALOG_NAME,DCH.PS_MODE,PS.GEO_NAME,PS.STORE_STATUS_ID,PS.BRAND_CODE,PS.PRODUCT_STORE_TYPE_ID ");
                sql.Append(" FROM DELIVERY_COMMAND_HEADER DCH  ");
                sql.Append(" LEFT JOIN PRODUCT_STORE PS ON PS.PRODUCT_STORE_ID=DCH.PRODUCT_STORE_ID_TO ");
                sql.Append(" LEFT JOIN MOVEMENT_TYPE MT ON MT.MOVEMENT_TYPE_ID=DCH.MOVEMENT_TYPE_ID ");
                sql.Append(" LEFT JOIN PROD_CATALOG PC ON PC.PROD_CATALOG_ID=DCH.PROD_CATALOG_ID ");
                sql.Append(" WHERE DCH.PRODUCT_STORE_ID=@PRODUCT_STORE_ID AND MT.INVENTORY_TRANSFER_TYPE_ID='GoodsDelivery' ");
                // The EXISTS test hides commands whose lines all carry a PS_STATUS, whether they
                // were delivered or removed, even while the header is still open.
                sql.Append(" AND DCH.DOC_STATUS='1' AND DCH.STATUS='0'  AND  EXISTS ( SELECT  1  FROM  DELIVERY_COMMAND_ITEM DCI WHERE DCI.DOC_ID=DCH.DOC_ID AND DCI.PS_STATUS IS NULL )  ");
                List<SqlParameter> list1 = new List<SqlParameter>();
                list1.Add(new SqlParameter("@PRODUCT_STORE_ID", productStoreId));
                // As in the other listings, the creation-time window is half-open and is applied
                // only when both bounds are non-empty.
                if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
                {
                    sql.Append(" AND DCH.CREATED_STAMP >=@StartTime ");
                    sql.Append(" AND DCH.CREATED_STAMP <@EndTime ");
                    list1.Add(new SqlParameter("@StartTime", Convert.ToDateTime(startTime)));
                    list1.Add(new SqlParameter("@EndTime", Convert.ToDateTime(endTime)));
                }
                sql.Append(" ORDER BY DCH.CREATED_STAMP DESC ");
                SqlParameter[] sqlPara = list1.ToArray();
                DataBase dal = new DataBase();
                heasders = dal.GetDataSql<DeliveryCommandHeaderDtlModel>(sql.ToString(), sqlPara);
                #endregion
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 手动配送查询有效配送发货单
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="productStoreIdTo">目标门店ID</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <param name="heasders">配送发货单集合</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryCommandData(string productStoreId, string productStoreIdTo, string startTime, string endTime, ref List<DeliveryCommandHeaderDtlModel> heasders)
        {
            // Variant for one target store. It returns fewer columns and has no check on unhandled
            // lines, so open commands whose lines are all handled still appear.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                #region 数据查询
                List<SqlParameter> list = new List<SqlParameter>();

                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT DCH.DOC_ID,DCH.CREATED_STAMP,DCH.PRODUCT_STORE_ID,DCH.PRODUCT_STORE_ID_TO,PS.STORE_NAME AS STORE_NAME_TO,DCH.MOVEMENT_TYPE_ID,MT.MOVEMENT_TYPE_NAME ");
                sql.Append(" FROM DELIVERY_COMMAND_HEADER DCH  ");
                sql.Append(" LEFT JOIN PRODUCT_STORE PS ON PS.PRODUCT_STORE_ID=DCH.PRODUCT_STORE_ID_TO ");
                sql.Append(" LEFT JOIN MOVEMENT_TYPE MT ON MT.MOVEMENT_TYPE_ID=DCH.MOVEMENT_TYPE_ID ");
                sql.Append(" WHERE DCH.PRODUCT_STORE_ID=@PRODUCT_STORE_ID AND DCH.PRODUCT_STORE_ID_TO=@PRODUCT_STORE_ID_TO AND MT.INVENTORY_TRANSFER_TYPE_ID='GoodsDelivery' ");
                // Only confirmed ('1') and open ('0') commands of movement types whose transfer
                // type is 'GoodsDelivery' are returned.
                sql.Append(" AND DCH.DOC_STATUS='1' AND DCH.STATUS='0' ");
                if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
                {
                    sql.Append(" AND DCH.CREATED_STAMP >=@StartTime ");
                    sql.Append(" AND DCH.CREATED_STAMP <@EndTime ");
                    list.Add(new SqlParameter("@StartTime", Convert.ToDateTime(startTime)));
                    list.Add(new SqlParameter("@EndTime", Convert.ToDateTime(endTime)));
                }
                sql.Append(" ORDER BY DCH.CREATED_STAMP DESC ");
                DataBase dal = new DataBase();
                list.Add(new SqlParameter("@PRODUCT_STORE_ID", productStoreId));
                list.Add(new SqlParameter("@PRODUCT_STORE_ID_TO", productStoreIdTo));
                SqlParameter[] sqlPara = list.ToArray();
                heasders = dal.GetDataSql<DeliveryCommandHeaderDtlModel>(sql.ToString(), sqlPara);
                #endregion
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 获取打印单号
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="orderType">订单类型</param>
        /// <param name="scaleId">秤ID</param>
        /// <param name="docId">发货单ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel PrintDocId(string productStoreId, string orderType, string scaleId, ref string docId)
        {
            // Finds the most recently created delivery note for a store, order type and scale, for
            // reprinting. docId is set to null when none exists, and the flag is still "S".
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT TOP 1 DOC_ID ");
                sql.Append(" FROM DELIVERY_HEADER ");
                sql.Append(" WHERE ORDER_TYPE=@ORDER_TYPE ");
                sql.Append(" AND PRODUCT_STORE_ID=@STORE_ID AND SCALE_ID=@SCALE_ID ");
                // Ordering by CREATED_STAMP descending with TOP 1 picks the latest note. Notes
                // created in the same second have no fixed order between them.
                sql.Append(" ORDER BY CREATED_STAMP DESC ");
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@STORE_ID",productStoreId),
                    new SqlParameter("@ORDER_TYPE",orderType),
                    new SqlParameter("@SCALE_ID",scaleId)
                };
                DataBase dal = new DataBase();
                object obj = null;
                obj = dal.ExecuteScalar(sql.ToString(), param);
                // ExecuteScalar returns the first column of the first row, so only DOC_ID is read.
                if (obj != null)
                {
                    docId = obj.ToString();
                }
                else
                {
                    docId = null;
                }
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }

        /// <summary>
        /// 根据发货单ID和门店ID查询对应的仓库ID
        /// </summary>
        /// <param name="docId">发货单ID</param>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="facilityId">仓库ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryFacilityByCommandDocId(string docId, string productStoreId, ref string facilityId)
        {
            // Finds the sending facility for a delivery command. It first takes the FACILITY_ID of
            // a command line. Failing that, it takes the store's facility whose type matches the
            // command's movement type FROMFACILITY_TYPE_ID. facilityId is "" when neither lookup
            // finds anything.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                // Without an ORDER BY, TOP 1 returns whichever line the server reads first, so
                // lines with different facilities give no fixed answer.
                sql.Append(" SELECT TOP 1 FACILITY_ID FROM DELIVERY_COMMAND_ITEM ");
                sql.Append(" WHERE DOC_ID=@DOC_ID ");
                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[]{
                    new SqlParameter("@DOC_ID",docId)
                };
                object obj = null;
                obj = dal.ExecuteScalar(sql.ToString(), param);
                if (obj != null)
                {
                    facilityId = obj.ToString();
                }
                else
                {
                    // The movement type is read from the command header by a subquery, so this
                    // fallback needs only the document ID and the sending store.
                    sql.Clear();
                    sql.Append(" SELECT F.FACILITY_ID ");
                    sql.Append(" FROM MOVEMENT_TYPE MT ");
                    sql.Append(" INNER JOIN ");
                    sql.Append(" ( ");
                    sql.Append(" \tSELECT F.FACILITY_ID,F.FACILITY_NAME,F.FACILITY_TYPE_ID ");
                    sql.Append(" \tFROM FACILITY F ");
                    sql.Append(" \tINNER JOIN PRODUCT_STORE PS ON F.OWNER_STORE_ID = PS.OWNER_PARTY_ID ");
                    sql.Append(" \tINNER JOIN PRODUCT_STORE_FACILITY PSF ON PSF.FACILITY_ID = F.FACILITY_ID ");
                    sql.Append(" \tAND PS.PRODUCT_STORE_ID = PSF.PRODUCT_STORE_ID ");
                    sql.Append(" \tWHERE PS.PRODUCT_STORE_ID =@PRODUCT_STORE_ID ");
                    sql.Append(" ) F ON MT.FROMFACILITY_TYPE_ID=F.FACILITY_TYPE_ID ");
                    sql.Append(" WHERE MT.MOVEMENT_TYPE_ID=( ");
                    sql.Append(" SELECT MOVEMENT_TYPE_ID FROM DELIVERY_COMMAND_HEADER ");
                    sql.Append(" WHERE DOC_ID=@DOC_ID ");
                    sql.Append(" ) ");
                    param = new SqlParameter[]{
                        new SqlParameter("@DOC_ID",docId),
                        new SqlParameter("@PRODUCT_STORE_ID",productStoreId)
                    };
                    obj = dal.ExecuteScalar(sql.ToString(), param);
                    if (obj != null)
                    {
                        facilityId = obj.ToString();
                    }
                    else
                    {
                        // An empty string, not null, means no facility was found, and the flag
                        // stays "S".
                        facilityId = "";
                    }
                }

                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }
        #endregion

        #region 手动配送商品盘点
        /// <summary>
        /// 手动配送商品价格
        /// </summary>
        /// <param name="productStoreIdFrom">发货门店ID</param>
        /// <param name="productStoreIdTo">取货门店ID</param>
        /// <param name="productId">商品ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DeliveryPrice(string productStoreIdFrom, string productStoreIdTo, string productId, ref List<StoreDeliveryPriceModel> list)
        {
            // Lists the price entries for a product that apply to a receiving store. These come
            // from price lists whose rule catalog is linked to that store through
            // PRICE_RELATIONSHIP. Several rows can come back; LAST_UPDATED_STAMP is returned so
            // the caller can choose among them.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT PPL.PRODUCT_ID,PPL.PRICE,PE.PARTY_ID_TO AS PRODUCT_STORE_ID,PPL.LAST_UPDATED_STAMP ");
                sql.Append(" FROM PRODUCT_PRICE_LIST PPL ");
                sql.Append(" INNER JOIN PRODUCT_PRICE_RULE PPR ON PPL.PRODUCT_PRICE_RULE_ID=PPR.PRODUCT_PRICE_RULE_ID ");
                // The relationship matches on PROD_CATALOG_ID1 and PARTY_ID_TO, so only the
                // receiving store's side of the relationship decides which price lists apply.
                sql.Append(" INNER JOIN PRICE_RELATIONSHIP PE ON PPR.PROD_CATALOG_ID=PE.PROD_CATALOG_ID1 ");
                sql.Append(" WHERE PE.PARTY_ID_TO=@PARTY_ID_TO AND PPL.PRODUCT_ID=@PRODUCT_ID ");

                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PARTY_ID_TO",productStoreIdTo),
                    new SqlParameter("@PRODUCT_ID",productId)
                };
                list = dal.GetDataSql<StoreDeliveryPriceModel>(sql.ToString(), param);
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                // Unlike most methods here, a failure also sets the ref list to null.
                list = null;
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }

        }

        /// <summary>
        /// 手动配送商品门店是否启用
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="productId">商品ID</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel ProductIsEnableData(string productStoreId, string productId, ref List<ProductStoreIsEnableModel> list)
        {
            // Returns the PRODUCT_STORE_IS_ENABLE rows for one store and product, so the caller
            // can inspect flags such as IS_PS. An empty list means no enablement record exists; on
            // failure the list is set to null.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT * FROM PRODUCT_STORE_IS_ENABLE ");
                sql.Append(" WHERE PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");
                sql.Append(" AND PRODUCT_ID=@PRODUCT_ID ");

                DataBase dal = new DataBase();
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                    new SqlParameter("@PRODUCT_ID",productId)
                };
                list = dal.GetDataSql<ProductStoreIsEnableModel>(sql.ToString(), param);
                returnModel.flag = "S";
                return returnModel;
            }
            catch (Exception e)
            {
                list = null;
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }

        }
        #endregion

        #region 参数控制
        /// <summary>
        /// 检查参数控制
        /// </summary>
        /// <param name="productStoreId">门店ID</param>
        /// <param name="type">配置类型</param>
        /// <param name="list">参数集合</param>
        /// <returns>ReturnBaseModel</returns>
        public ReturnBaseModel DllControl(string productStoreId, string type, ref List<DllConstantModel> list)
        {
            // Reads a configuration value by name for a store, falling back to the 'DEFAULT' store
            // rows. The flag is "S" whether or not either lookup finds rows, so callers must check
            // the list itself. An empty list means the setting is not configured.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                sql.Append(" SELECT CONSTANT_VALUE ");
                sql.Append(" FROM DLL_CONSTANT ");
                sql.Append(" WHERE STORE_ID=@STORE_ID ");
                sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@STORE_ID",productStoreId),
                    new SqlParameter("@CONSTANT_NAME",type)
                };
                DataBase dal = new DataBase();
                list = dal.GetDataSql<DllConstantModel>(sql.ToString(), param);
                // Unlike TareWeightData, any store-specific row counts as found here, even one
                // with an empty value.
                if (list != null && list.Count > 0)
                {
                    returnModel.flag = "S";
                    returnModel.msg = "操作成功.";
                    return returnModel;
                }

                // The fallback reuses the same query text and binds 'DEFAULT' as the store ID.
                sql.Clear();
                sql.Append(" SELECT CONSTANT_VALUE ");
                sql.Append(" FROM DLL_CONSTANT ");
                sql.Append(" WHERE STORE_ID=@STORE_ID ");
                sql.Append(" AND CONSTANT_NAME=@CONSTANT_NAME ");
                param = new SqlParameter[] { 
                    new SqlParameter("@STORE_ID","DEFAULT"),
                    new SqlParameter("@CONSTANT_NAME",type)
                };
                list = null;
                list = dal.GetDataSql<DllConstantModel>(sql.ToString(), param);

                if (list != null && list.Count > 0)
                {
                    returnModel.flag = "S";
                    returnModel.msg = "操作成功.";
                    return returnModel;
                }

                // Reached when neither lookup found rows; the list then holds whatever the second
                // query returned.
                returnModel.flag = "S";
                returnModel.msg = "操作成功.";
                return returnModel;
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
        }
        #endregion

        #region 皮重与封箱
        /// <summary>
        /// 去皮皮重
        /// </summary>
        /// <param name="weight"></param>
        /// <param name="PRODUCT_ID"></param>
        /// <param name="PRODUCT_STORE_ID"></param>
        /// <param name="GEO_ID"></param>
        /// <param name="returnList"></param>
        /// <returns></returns>
        public ReturnBaseModel GetDD(decimal? weight, string PRODUCT_ID, string PRODUCT_STORE_ID, string GEO_ID, ref List<ZdevDeliveryTare> returnList)
        {
            // Computes the tare to deduct for a weighed product. The gross weight is multiplied by
            // the TARE factor of the ZDEV_DELIVERY_TARE band whose SCALE_BEGIN..SCALE_END range
            // contains the weight, for the product and store. The store's own GEO_ID is tried
            // first and '*' second. The result is returned as text in the TARE column.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            StringBuilder sql = new StringBuilder();
            try
            {
                // The weight is rounded to 2 decimals and TARE to 4, so the product has 6
                // decimals. A weight of 10.5 in a band with TARE 0.02 gives "0.210000". The band
                // test uses the weight at 6 decimals, so 10.504 is tested as 10.504 but multiplied
                // as 10.50.
                sql.Append(" SELECT CASE WHEN(SELECT convert(varchar, cast(@weight as decimal (18, 2)) * cast(TARE as decimal (18, 4))) FROM ZDEV_DELIVERY_TARE WHERE cast(@weight as decimal (18, 6)) BETWEEN  SCALE_BEGIN and  SCALE_END and product_id = @PRODUCT_ID and FACtory_id = @PRODUCT_STORE_ID and GEO_ID = @GEO_ID) IS NULL");
                // The '*' row is used only when the geography-specific lookup yields NULL. If more
                // than one band matches, a subquery returns several rows, SQL Server raises an
                // error and the result is "F".
                sql.Append("        THEN(SELECT convert(varchar, cast(@weight as decimal (18, 2)) * cast(TARE as decimal (18, 4))) FROM ZDEV_DELIVERY_TARE WHERE cast(@weight as decimal (18, 6)) BETWEEN  SCALE_BEGIN and  SCALE_END and product_id = @PRODUCT_ID and FACtory_id = @PRODUCT_STORE_ID and GEO_ID = '*')");
                sql.Append("        ELSE(SELECT convert(varchar, cast(@weight as decimal (18, 2)) * cast(TARE as decimal (18, 4))) FROM ZDEV_DELIVERY_TARE WHERE cast(@weight as decimal (18, 6)) BETWEEN  SCALE_BEGIN and  SCALE_END and product_id = @PRODUCT_ID and FACtory_id = @PRODUCT_STORE_ID and GEO_ID = @GEO_ID) END  AS TARE");
                SqlParameter[] param = new SqlParameter[] { 
                        new SqlParameter("@weight",weight),
                        new SqlParameter("@PRODUCT_ID",PRODUCT_ID),
                        new SqlParameter("@PRODUCT_STORE_ID",PRODUCT_STORE_ID),
                        new SqlParameter("@GEO_ID",GEO_ID)
                    };
                DataBase dal = new DataBase();
                returnList = dal.GetDataSql<ZdevDeliveryTare>(sql.ToString(), param);
                // The outer SELECT has no FROM, so it produces one row even when no band matches,
                // with TARE NULL. The flag is set to "S" only when rows come back and is otherwise
                // left as constructed.
                if (returnList != null && returnList.Count > 0)
                {
                    returnModel.flag = "S";
                    returnModel.msg = "操作成功.";
                }
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
            }
            return returnModel;
        }

        /// <summary>
        /// 封箱标签
        /// </summary>
        /// <param name="PRODUCT_ID"></param>
        /// <param name="PRODUCT_STORE_ID"></param>
        /// <param name="returnList"></param>
        /// <returns></returns>
        public ReturnBaseModel getProductShipmentBoxType(string PRODUCT_ID, string PRODUCT_STORE_ID, ref List<FactoryPackedNetWeight> returnList)
        {
            // Returns the FACTORY_PACKED_NET_WEIGHT rows for one product at one store, which the
            // sealing label uses. The flag is set to "S" only when at least one row exists. An
            // empty result leaves it as constructed, and a failure sets "F".
            ReturnBaseModel returnModel = new ReturnBaseModel();
            StringBuilder sql = new StringBuilder();
            try
            {
                sql.Append(" SELECT  *  from FACTORY_PACKED_NET_WEIGHT  where  PRODUCT_ID=@PRODUCT_ID   AND   PRODUCT_STORE_ID=@PRODUCT_STORE_ID  ");
                SqlParameter[] param = new SqlParameter[] {
                        new SqlParameter("@PRODUCT_ID",PRODUCT_ID),
                        new SqlParameter("@PRODUCT_STORE_ID",PRODUCT_STORE_ID)
                    };
                DataBase dal = new DataBase();
                returnList = dal.GetDataSql<FactoryPackedNetWeight>(sql.ToString(), param);
                if (returnList != null && returnList.Count > 0)
                {
                    returnModel.flag = "S";
                    returnModel.msg = "操作成功.";
                }
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
            }
            return returnModel;
        }

        /// <summary>
        /// 获取需要打印几张封箱标签数量
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="productId"></param>
        /// <param name="returnList"></param>
        /// <returns></returns>
        public ReturnBaseModel getQuantity(string docId, string productId, ref List<DeliveryItemModel> returnList)
        {
            // Returns the delivery command lines for one product on one command, as
            // DeliveryItemModel rows, so the caller can work out how many sealing labels to print.
            // The flag is set to "S" only when lines are found.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            StringBuilder sql = new StringBuilder();
            try
            {
                sql.Append("  select * FROM  DELIVERY_COMMAND_ITEM   where DOC_ID =@DOC_ID AND  PRODUCT_ID =@PRODUCT_ID  ");
                SqlParameter[] param = new SqlParameter[] {
                    new SqlParameter("@DOC_ID",docId),
                     new SqlParameter("@PRODUCT_ID",productId)
                   };
                DataBase dal = new DataBase();
                returnList = dal.GetDataSql<DeliveryItemModel>(sql.ToString(), param);
                if (returnList != null && returnList.Count > 0)
                {
                    returnModel.flag = "S";
                    returnModel.msg = "操作成功.";
                }
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
            }
            return returnModel;
        }

        /// <summary>
        /// 获取这门店的有效配送商品计划
        /// </summary>
        /// <param name="productStoreId"></param>
        /// <param name="productPlanList"></param>
        /// <returns></returns>
        public ReturnBaseModel DeliveryProductPlanData(string productStoreId, ref List<ProductDeliveryPlanModel> productPlanList)
        {
            // Returns the enabled product delivery plans of a store whose delivery window is
            // enabled and assigned to the logged-in scale (UserLoginModel.SCALE_ID). Plans without
            // at least one product item are left out.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                DataBase dal = new DataBase();
                sql.Clear();
                sql.Append("SELECT DPPH.PLAN_ID,DPPH.PLAN_NAME,DPPH.PRODUCT_STORE_ID,DPPH.ENABLED,DPPH.UPDATE_USER,DPPH.REMARKS  ");
                sql.Append(" FROM DELIVERY_WINDOW DW INNER JOIN DELIVERY_PLAN_PRODUCT_HEAD DPPH ON DW.DOC_ID=DPPH.WINDOW_ID AND DW.PRODUCT_STORE_ID=DPPH.PRODUCT_STORE_ID ");
                // The first EXISTS drops plans with no items. The second checks the window's
                // scale, because the scale is not part of the join condition.
                sql.Append(@"WHERE EXISTS (SELECT 1 FROM DELIVERY_PLAN_PRODUCT_ITEM DPPI WHERE DPPI.PLAN_ID=DPPH.PLAN_ID)   
                             AND EXISTS (SELECT 1 FROM DELIVERY_WINDOW DW WHERE DW.PRODUCT_STORE_ID=DPPH.PRODUCT_STORE_ID
                             AND DW.DOC_ID=DPPH.WINDOW_ID AND DW.SCALE_ID=@SCALE_ID)  AND  DPPH.PRODUCT_STORE_ID=@PRODUCT_STORE_ID 
                             AND DPPH.ENABLED='Y' AND DW.ENABLED='Y' ORDER BY DPPH.PLAN_ID ASC ");


                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                     new SqlParameter("@SCALE_ID",UserLoginModel.SCALE_ID )
                };
                productPlanList = dal.GetDataSql<ProductDeliveryPlanModel>(sql.ToString(), param);
                returnModel.flag = "S";
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
            return returnModel;
        }

        /// <summary>
        ///  获取这个配送订单的下面全部的商品，然后转换成公斤
        /// </summary>
        /// <param name="productStoreId"></param>
        /// <param name="scaleId"></param>
        /// <param name="deliveryWindows"></param>
        /// <returns></returns>
        public ReturnBaseModel getKGConver(string productStoreId, string scaleId, ref List<PSDeliveryWindow> deliveryWindows)
        {
            // Returns the enabled delivery windows for a store and scale. The scale is passed in
            // here, unlike DeliveryProductPlanData, which reads it from the login.
            ReturnBaseModel returnModel = new ReturnBaseModel();
            try
            {
                StringBuilder sql = new StringBuilder();
                DataBase dal = new DataBase();
                sql.Clear();
                // Windows are matched on both store and scale, and disabled windows are excluded.
                sql.Append("  SELECT  *  from DELIVERY_WINDOW where PRODUCT_STORE_ID=@PRODUCT_STORE_ID AND SCALE_ID=@SCALE_ID  AND ENABLED='Y'   ");
                SqlParameter[] param = new SqlParameter[] { 
                    new SqlParameter("@PRODUCT_STORE_ID",productStoreId),
                    new SqlParameter("@SCALE_ID",scaleId)  
                };
                deliveryWindows = dal.GetDataSql<PSDeliveryWindow>(sql.ToString(), param);
                returnModel.flag = "S";
            }
            catch (Exception e)
            {
                returnModel.flag = "F";
                returnModel.msg = e.Message;
                return returnModel;
            }
            return returnModel;
        }
        #endregion
        /// <summary>
        /// NLog logger for this class; DeliveryCommandItemDataById2 uses it to record query
        /// failures.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
