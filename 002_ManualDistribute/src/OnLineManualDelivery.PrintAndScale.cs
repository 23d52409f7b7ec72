/*
 * Restores an unfinished delivery from the first line of SDdata.txt in the application folder,
 * clears that file, and marks finished command items in DELIVERY_COMMAND_ITEM. It also pages
 * through the gvData grid, and asks the server for the print data of a delivery document, which it
 * turns into header, item and box lists for PrintTemplate.dll. When weighing is enabled, a
 * background thread polls the scale. For an "SG" scale, threadScale reads a 240-byte frame every
 * 100 ms and posts the weight, tare and flag bits to the labels and the customer screen. Function
 * keys Enter and F1–F6 call the same button handlers the form exposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using PosCommons.Moudule;
using System.Threading;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Module;
using PosCommons.Database;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NLog;
using MainProject;
using PosCommons.UI;
using System.IO;
using PosCommons.CustomerScreen;
using System.Diagnostics;
using PosCommons.Moudule.DLL;
using PrintTemplate.Model;
using PosCommons.Model.UserModel;
using ManualDistribute.BLL;
using PosCommons;

namespace ManualDistribute
{
    public partial class OnLineManualDelivery : BaseForm
    {
        #region 临时表
        /// <summary>
        /// 展示暂存表
        /// </summary>
        private void ObtainTemporaryTable()
        {
            // Any failure is only logged. Fields are restored one after another, so fields
            // assigned before a failing key keep their new values while later ones keep their old
            // ones. A key missing from the JSON makes its indexer return null, and ToString then
            // throws.
            try
            {
                // Creating an empty file when none exists means the reader below always has a file
                // to open. A first run then finds no content and restores nothing.
                string path = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                if (!File.Exists(path))
                {
                    //创建一个文件
                    File.Create(path).Close();
                }
                // Only the first line is read, so the whole snapshot must be saved as a
                // single-line JSON object.
                string content = "";
                using (StreamReader sr = new StreamReader(path))
                {
                    content = sr.ReadLine();
                }
                if (!string.IsNullOrEmpty(content))
                {
                    // A line of only whitespace passes the IsNullOrEmpty check above but is
                    // treated here as "nothing saved".
                    if (content.Trim() != "")
                    {
                        string tContent = content.ToString();
                        JObject tcObj = (JObject)JsonConvert.DeserializeObject(tContent);

                        // The "box", "commandHeader", "commandItems" and "items" values are nested
                        // JSON. Each is turned back into text and deserialized into its own typed
                        // field.
                        string tBox = tcObj["box"].ToString();
                        dbm = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(tBox);

                        tBox = tcObj["commandHeader"].ToString();
                        deliveryCommandHeaderModel = JsonConvert.DeserializeObject<DeliveryCommandHeaderDtlModel>(tBox);

                        tBox = tcObj["commandItems"].ToString();
                        deliveryCommandItemModel = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(tBox);

                        tBox = tcObj["items"].ToString();
                        dimList = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(tBox);

                        // An empty tareWeight string is restored as 0. Any other text must parse
                        // as a decimal or the rest of the restore is skipped.
                        tBox = tcObj["tareWeight"].ToString();
                        tWeight = string.IsNullOrEmpty(tBox) ? 0 : Convert.ToDecimal(tBox);

                        // Binding dimList to the grid happens before the remaining fields are
                        // read. A later failure therefore still leaves the restored items on
                        // screen.
                        gcData.DataSource = dimList;

                        // IS_CARRY_BOX must be "True"/"False" text, and posting_date is parsed
                        // with the current culture and shown in that culture's default format.
                        tBox = tcObj["IS_CARRY_BOX"].ToString();
                        IS_CARRY_BOX = Convert.ToBoolean(tBox);
                        tBox = tcObj["posting_date"].ToString();
                        label30.Text = Convert.ToDateTime(tBox).ToString();
                        tBox = tcObj["ps_mode"].ToString();
                        label7.Text = tBox;
                        tBox = tcObj["storeStatusId"].ToString();
                        dmodel.storeStatusId = tBox;
                        tBox = tcObj["productStoreTypeId"].ToString();
                        dmodel.productStoreTypeId = tBox;
                        tBox = tcObj["brandCode"].ToString();
                        dmodel.brandCode = tBox;
                        // Factory and store names come from the form's current fields rather than
                        // from the snapshot.
                        lblFacilityName.Text = FactoryName;
                        lblStoreName.Text = StoreName;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("OnLineManualDelivery  ObtainTemporaryTable加载数据失败:" + ex.Message);
            }
        }
        /// <summary>
        /// 删除暂存文本
        /// </summary>
        private void deleteTemp()
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                // The file is emptied rather than deleted. ObtainTemporaryTable then finds empty
                // content and skips the restore without recreating the file.
                File.WriteAllText(path, string.Empty);//删除内容
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 完成以后更新DELIVERY_COMMAND_ITEM 中PS_STATUS状态，方便下次完成操作时，查询不包含
        /// bug 单据明细商品已扫描10件，要求扫描10件，继续点击后，出现已扫描11件的问题
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="str"></param>
        private void updateitem(string docId, string str)
        {
            try
            {
                // The ids arrive as one comma-separated string. A null string becomes a single
                // empty id, so the IN list is never empty.
                string[] ids = (str ?? string.Empty).Split(',');
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@DOC_ID", docId));
                List<string> names = new List<string>();
                for (int i = 0; i < ids.Length; i++)
                {
                    names.Add("@PRODUCT_ID" + i);
                    // Each id is trimmed of spaces and single quotes and bound as its own
                    // parameter. For example "'A01', 'B02'" yields @PRODUCT_ID0 = A01 and
                    // @PRODUCT_ID1 = B02.
                    parameters.Add(new SqlParameter("@PRODUCT_ID" + i, ids[i].Trim().Trim('\'')));
                }
                StringBuilder builder = new StringBuilder();
                // Only rows of this DOC_ID whose PRODUCT_ID is in the bound list are updated. They
                // get MEMO '1', PS_STATUS '2' and IS_SYNC '0'.
                builder.Append("UPDATE DELIVERY_COMMAND_ITEM SET  MEMO='1',PS_STATUS='2',IS_SYNC='0' " +
                    "WHERE DOC_ID=@DOC_ID and PRODUCT_ID in (" + string.Join(",", names) + ")");
                DataBase data = new DataBase();
                data.updateData(builder.ToString(), parameters.ToArray());
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
        #region 内部函数
        /// <summary>
        /// list中BOX_ID大于0的行显示为绿色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvData_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                // A row with no BOX_ID value counts as 0 and keeps its default colour.
                var Id = gvData.GetRowCellValue(e.RowHandle, "BOX_ID")==null?0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
                if (Id > 0)
                {
                    e.Appearance.BackColor = Color.PaleGreen;
                }
            }
        }
        /// <summary>
        /// 工作单行发生变化时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Both page numbers use ceiling division. With pageS 10 and 25 rows, pageT is 3.
            // Focused row 9 gives currentP 1, and row 10 gives (11/10)=1 plus 1 for the remainder,
            // so 2.
            pageT = gvData.RowCount / pageS;
            if (gvData.RowCount % pageS > 0)
            {
                pageT++;
            }
            currentP = (e.FocusedRowHandle + 1) / pageS;
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP++;
            }
            // A focused handle of -1 (no row) makes (0/pageS) 0 with no remainder, so currentP is
            // clamped to page 1.
            if (currentP == 0)
                currentP = 1;

            // The up and down buttons are enabled only when a step in that direction exists. The
            // paging handlers below change FocusedRowHandle, and the grid then raises this event
            // again, so the buttons follow each jump.
            if (e.FocusedRowHandle == 0)
            {
                btnDeliveryPUp.Enabled = false;
            }
            else
            {
                btnDeliveryPUp.Enabled = true;
            }
            if (e.FocusedRowHandle == gvData.RowCount - 1)
            {
                btnDeliveryPDown.Enabled = false;
            }
            else
            {
                btnDeliveryPDown.Enabled = true;
            }

            // The customer screen is given the same item list and focused row so that it mirrors
            // the cashier grid.
            if (onLineSubCustomerScreen != null)
            {
                onLineSubCustomerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);
            }
        }
        /// <summary>
        /// 向上翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeliveryPUp_Click(object sender, EventArgs e)
        {
            // This condition holds only when currentP is above 1. On the first page the focus goes
            // straight to row 0.
            if (currentP * pageS - pageS > 0)
            {
                int num = 0;
                // If the focus is already on the first row of its page, num pushes the target one
                // page further back. Otherwise the jump only goes to the start of the current
                // page.
                if (gvData.FocusedRowHandle % pageS == 0)
                {
                    num = 1;
                }
                // With pageS 10: row 15 (page 2) goes to row 10, and row 10 (page 2, first row)
                // goes to row 0. Row 20 (page 3) goes to row 10.
                gvData.FocusedRowHandle = (currentP - 1 - num) * pageS;
            }
            else
            {
                gvData.FocusedRowHandle = 0;
            }
        }
        /// <summary>
        /// 向下翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            // The target is the first row of the next page, currentP × pageS. When that is past
            // the data the focus lands on the last row. With 25 rows and pageS 10, row 12 goes to
            // 20, and row 22 goes to 24.
            if ((currentP - 1) * pageS + pageS < gvData.RowCount)
            {
                gvData.FocusedRowHandle = ((currentP - 1) * pageS) + pageS;
            }
            else
            {
                gvData.FocusedRowHandle = gvData.RowCount - 1;
            }
        }
        /// <summary>
        /// 获得发运名称
        /// 用于打印输出ps_mode
        /// </summary>
        private string getFxName()
        {
            DataBase db = new DataBase();
            DeliveryHeaderModel dhm = new DeliveryHeaderModel();
            // Null header values become empty strings, and single quotes are doubled before both
            // values are placed inside the quoted SQL literals.
            string psMode = (deliveryCommandHeaderModel.PS_MODE ?? string.Empty).Replace("'", "''");
            string docNo = (deliveryCommandHeaderModel.DOC_ID ?? string.Empty).Replace("'", "''");
            // The name is taken from ZDEV_PARAM_CONTENT rows whose FL_CODE is '1001' and whose
            // FX_CODE equals the header's PS_MODE.
            string sql = string.Format(" select  *  from  DELIVERY_COMMAND_HEADER  DCH  left  join ZDEV_PARAM_CONTENT ZPC on dch.PS_MODE=zpc.FX_CODE where ZPC.FL_CODE='1001' and DCH.PS_MODE='{0}' and  DCH.DOC_ID='{1}'", psMode, docNo);
            DataSet ds = db.GetDataSet(sql);
            // Only the first matching row's FX_NAME is used. No match, or a null DataSet, gives an
            // empty string.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["FX_NAME"].ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 执行打印方法
        /// </summary>
        /// <param name="docId"></param>
        private void print(string docId)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // The request body is a JSON object with docId and the form's scaleId, built by
                // concatenation.
                sb.Append("{\"docId\":\"" + docId +
                        "\",\"scaleId\":\"" + scaleId + "\"}");
                string url = UrlStr + "api/system/factory/delivery/print";
                string strResult = RestClient.postHttp(url, sb.ToString());

                JObject jsonObject = (JObject)JsonConvert.DeserializeObject(strResult);
                string msg = jsonObject["msg"].ToString();
                // Only code "0" counts as success. Any other code shows the server's msg and stops
                // before printing.
                if ("0".Equals(jsonObject["code"].ToString()))
                {
                    printOrderData(jsonObject);
                }
                else
                {
                    MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Warning, 0);
                    return;
                }
                //执行打印
                if (headers.Count > 0 && items.Count > 0)
                {
                    object obj = null;
                    // The print runs only when printOrderData left at least one header and one
                    // item. Its early returns and its catch block leave items empty, so nothing is
                    // sent then. A returned false shows a failure message, and a null result is
                    // ignored.
                    DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items, boxItems }, out obj);
                    if (obj != null)
                    {
                        if (!(bool)obj)
                        {
                            MessageUtil.ShowMessageBox("打印失败.", 3);
                        }
                    }
                }
                

            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息");
                logger.Debug("打印上笔异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 打印上笔事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                string docid = null;
                // The document printed is the one stored under SDOrderNo in the System section of
                // the settings file, not the one currently on screen.
                docid = UtilCommons.iniReadValue("System", "SDOrderNo");
                print(docid);
            }
            catch (Exception ex)
            {
                logger.Error("btnPrint_Click ex:" + ex.Message);
                MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息");
            }
        }
        /// <summary>
        /// 打印订单数据
        /// </summary>
        /// <param name="jo"></param>
        public void printOrderData(JObject jo)
        {
            // This value is used for any item whose price field is empty.
            decimal price = 1;
            //价格为空时，默认价格为1

            #region 门店退货打印小票添加
            try
            {
                // The payload is expected under data with head, items and box parts. A missing key
                // yields a null token, and its ToString throws into the catch below.
                JObject obj = JObject.Parse(jo["data"].ToString());
                JObject headobj = JObject.Parse(obj["head"].ToString());
                // The three lists are replaced on each call, so print data from an earlier
                // document never mixes with this one.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                boxItems = new List<DeliveryBModel>();
                
                if (headobj != null && headobj.Count > 0)
                {
                    DeliveryHeaderPModel x = new DeliveryHeaderPModel();
                    // Each header field is copied only when its JSON text is non-empty. Otherwise
                    // the model keeps its default. Date fields are parsed with the current
                    // culture.
                    if (!string.IsNullOrEmpty(headobj["docId"].ToString()))
                    {
                        x.DOC_ID = headobj["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["updateDate"].ToString()))
                    {
                        x.CREATED_STAMP = Convert.ToDateTime(headobj["updateDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(headobj["scaleNum"].ToString()))
                    {
                        x.SCALE_ID = headobj["scaleNum"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["productStoreId"].ToString()))
                    {
                        x.PRODUCT_STORE_ID = headobj["productStoreId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["productStoreName"].ToString()))
                    {
                        x.STORE_NAME = headobj["productStoreName"].ToString();
                    }
                   
                    if (!string.IsNullOrEmpty(headobj["productStoreIdTo"].ToString()))
                    {
                        x.PRODUCT_STORE_ID_TO = headobj["productStoreIdTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["productStoreNameTo"].ToString()))
                    {
                        x.STORE_NAME_TO = headobj["productStoreNameTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["postingDate"].ToString()))
                    {
                        x.POSTING_DATE = Convert.ToDateTime(headobj["postingDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(headobj["updateUser"].ToString()))
                    {
                        x.USER_ID = headobj["updateUser"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["updateUserName"].ToString()))
                    {
                        x.NAME = headobj["updateUserName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["jsPartyName"].ToString()))
                    {
                        x.DELIVERY_COMPANY_NAME = headobj["jsPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["carrierPartyName"].ToString()))
                    {
                        x.CARRIER_COMPANY_NAME = headobj["carrierPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["psModeName"].ToString()))
                    {
                        x.PS_MODE = headobj["psModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["carrierPlanName"].ToString()))
                    {
                        x.CARRIER_PLAN = headobj["carrierPlanName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(headobj["carrierModeName"].ToString()))
                    {
                        x.CARRIER_MODE = headobj["carrierModeName"].ToString();
                    }
                    headers.Add(x);

                    // Items are required. Without them the method shows a message and returns with
                    // headers filled but items empty.
                    JArray itemArray = JArray.Parse(obj["items"].ToString());
                    if (itemArray != null && itemArray.Count > 0)
                    {
                        foreach (var item in itemArray)
                        {
                            JObject jitem = (JObject)item;
                            DeliveryItemPModel m = new DeliveryItemPModel();
                            if (!string.IsNullOrEmpty(jitem["docId"].ToString()))
                            {
                                m.DOC_ID = jitem["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jitem["lineNo"].ToString()))
                            {
                                m.LINE_NO = Convert.ToInt32(jitem["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jitem["productId"].ToString()))
                            {
                                m.PRODUCT_ID = jitem["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jitem["productName"].ToString()))
                            {
                                m.PRODUCT_NAME = jitem["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jitem["quantity"].ToString()))
                            {
                                m.QUANTITY = Convert.ToDecimal(jitem["quantity"].ToString());
                            }
                            // An empty price falls back to 1, so a line with quantity 3 and no
                            // price prints with price 1.
                            if (!string.IsNullOrEmpty(jitem["price"].ToString()))
                            {
                                m.PRICE = Convert.ToDecimal(jitem["price"].ToString());
                            }
                            else
                            {
                                m.PRICE = price;
                            }
                            if (!string.IsNullOrEmpty(jitem["primaryUom"].ToString()))
                            {
                                m.P_UNIT = jitem["primaryUom"].ToString();
                            }
                            // A missing box id is stored as 0 and a missing tareQuantity as a
                            // RETURN_QUANTITY of 0.
                            if (!string.IsNullOrEmpty(jitem["boxId"].ToString()))
                            {
                                m.BOX_ID = Convert.ToInt32(jitem["boxId"].ToString());
                            }
                            else
                            {
                                m.BOX_ID = 0;
                            }
                            if (!string.IsNullOrEmpty(jitem["tareQuantity"].ToString()))
                            {
                                m.RETURN_QUANTITY = Convert.ToDecimal(jitem["tareQuantity"].ToString());
                            }
                            else
                            {
                                m.RETURN_QUANTITY = 0;
                            }
                            // GROSS_QUANTITY is net plus tare, for example QUANTITY 2.5 and
                            // tareQuantity 0.3 give 2.8.
                            if (!string.IsNullOrEmpty(m.RETURN_QUANTITY.ToString()) || !string.IsNullOrEmpty(m.QUANTITY.ToString()))
                            {
                                m.GROSS_QUANTITY = m.QUANTITY + m.RETURN_QUANTITY;
                            }
                            if (!string.IsNullOrEmpty(jitem["syncDate"].ToString()))
                            {
                                m.SYNC_DATE = Convert.ToDateTime(jitem["syncDate"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jitem["scaleId"].ToString()))
                            {
                                m.SCALE_ID = Convert.ToInt32(jitem["scaleId"].ToString());
                            }

                            items.Add(m);
                        }
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox("无订单明细，无法打印!", "提示信息");

                        return;
                    }
                    // Box rows are optional. An empty box array leaves boxItems empty and printing
                    // still proceeds.
                    JArray boxitems = JArray.Parse(obj["box"].ToString());
                    if (boxitems != null && boxitems.Count > 0)
                    {
                        foreach (var bitem in boxitems)
                        {
                            JObject jbox = (JObject)bitem;
                            DeliveryBModel y = new DeliveryBModel();
                            if (!string.IsNullOrEmpty(jbox["docId"].ToString()))
                            {
                                y.DOC_ID = jbox["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jbox["boxId"].ToString()))
                            {
                                y.BOX_ID = Convert.ToInt32(jbox["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jbox["weight"].ToString()))
                            {
                                y.WEIGHT = Convert.ToDecimal(jbox["weight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jbox["boxWeight"].ToString()))
                            {
                                y.BOX_WEIGHT = Convert.ToDecimal(jbox["boxWeight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jbox["scaleId"].ToString()))
                            {
                                y.SCALE_ID = Convert.ToInt32(jbox["scaleId"].ToString());
                            }

                            boxItems.Add(y);
                        }
                    }


                    #endregion
                }
                else
                {
                    // A head object with no properties stops here before any item or box is read.
                    MessageUtil.ShowMessageBox("无订单头信息，无法打印!", "提示信息");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Items and headers are cleared so the caller's count check skips printing.
                // boxItems keeps whatever was built before the failure.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                MessageUtil.ShowMessageBox("网络异常，请稍后再试！", "提示信息");
                logger.Error("失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 根据指定的order_id和product_store_id获得门店所在工厂名
        /// </summary>
        /// <returns></returns>
        private bool facilityData(string docId, string productStoreId, ref string facilityId)
        {
            try
            {
                // The facility id is written back through the ref parameter. Only a flag of "S" is
                // treated as success, and any other flag shows rm.msg and returns false.
                ReturnBaseModel rm = DbBLL.DeliveryFacilityByCommandDocId(docId, productStoreId, ref facilityId);
                if (rm.flag.Equals("S"))
                {
                    return true;
                }
                else
                {
                    MessageUtil.ShowMessageBox(rm.msg, "提示信息");
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 开启电子称线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualDelivery_Shown(object sender, EventArgs e)
        {
            try
            {
                LogHelpler.WriteLog("ManualDelivery_Shown UserLoginModel.IS_WEIGHT" + UserLoginModel.IS_WEIGHT);
                // Weighing is on unless IS_WEIGHT is exactly "N". An empty or missing value
                // therefore also starts the scale.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // This turns off the WinForms cross-thread check, so code running on the scale
                    // thread can touch controls directly.
                    CheckForIllegalCrossThreadCalls = false;
                    // "SG" scales use the polling thread below. Any other scale type starts the
                    // weight thread once, and the null check prevents a second thread on a later
                    // Shown event.
                    if (AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                        logger.Info("手动配送称台品牌：" + AttratiItem.scaleType);
                    }
                    else
                    {
                        if (thread == null)
                        {
                            thread = new Thread(weight);
                            thread.Start();
                        }
                    }
                }
                else
                {
                    // With weighing off, every tare and weigh control is disabled, and the
                    // carry-box option is forced off.
                    btnTare.Enabled = false;
                    btnClearTare.Enabled = false;
                    btnWeight.Enabled = false;
                    cbCarryBox.Enabled = false;
                    cbCarryBox.Checked = false;
                    btnFixedTare.Enabled = false;
                }
            }
            catch (Exception)
            {
                MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息");
            }
        }
        #endregion
        #region SG秤专用函数
        /// <summary>
        /// Stopping any running poller before starting a new one keeps at most one threadScale
        /// reading the scale.
        /// </summary>
        private void getSgWeight()
        {
            //若之前已经开启线程，则先暂停线程
            killWeightThread();
            //开启新线程
            startWeightThread();
        }
        /// <summary>
        /// Setting quitFlag ends the polling loop after its current pass. Join then blocks the
        /// caller until that thread has exited, which can take up to one read plus a 100 ms sleep.
        /// </summary>
        private void killWeightThread()
        {
            if (threadScale != null)
            {
                //转换为手动控制线程
                quitFlag = true;
                //阻塞线程
                threadScale.Join();
            }
        }
        /// <summary>
        /// The indicators and weight text are reset so that no stale reading shows before the first
        /// frame arrives.
        /// </summary>
        private void startWeightThread()
        {
            clblStable.bColor = System.Drawing.Color.White;
            clblZero.bColor = System.Drawing.Color.White;
            clblTara.bColor = System.Drawing.Color.White;
            lblProductWeight.Text = "0.000";
            // quitFlag is cleared before the thread starts. Otherwise the new loop could see the
            // old true value and exit at once.
            quitFlag = false;
            threadScale = new Thread(WeightThread);
            threadScale.Start();
        }
        /// <summary>
        /// The loop runs until killWeightThread sets quitFlag, reading the scale roughly ten times
        /// a second.
        /// </summary>
        private void WeightThread()
        {
            while (quitFlag == false)
            {
                getweight();
                //休眠100毫秒
                System.Threading.Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Any read error, including a frame whose length is not 240, zeroes the weight labels
        /// instead of stopping the loop.
        /// </summary>
        private void getweight()
        {
            byte[] bytes_weight = new byte[50];
            try
            {
                // read_standard fills the 50-byte buffer and returns a length. Only a result of
                // 240 is passed on to showWeight.
                int len = read_standard(bytes_weight);
                if (len != 240)
                    throw new Exception(len.ToString());
                showWeight(bytes_weight);
            }
            catch (Exception)
            {
                try
                {
                    // The reset is posted to the UI thread. If that post fails, the error is
                    // dropped so polling continues.
                    this.BeginInvoke(new Action(() =>
                    {
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                    }));
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// This delegate has the same signature as showWeight, so the method can re-post itself
        /// onto the UI thread.
        /// </summary>
        delegate void handleShowWeight(byte[] bytes_weight);
        private void showWeight(byte[] bytes_weight)
        {
            try
            {
                // Calls from the polling thread are queued to the UI thread with the same buffer
                // and return immediately. The branch below only runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new handleShowWeight(showWeight), new object[] { bytes_weight, });
                }
                else
                {
                    // The frame is read as text: bytes 1–7 hold the weight and bytes 9–15 the
                    // tare, decoded with the system default encoding.
                    String strWeight = System.Text.Encoding.Default.GetString(bytes_weight, 1, 7);
                    String strTaraWeight = System.Text.Encoding.Default.GetString(bytes_weight, 9, 7);
                    lblProductWeight.Text = strWeight;
                    lblCurrentWeight.Text = strWeight;
                    lblTaraW.Text = strTaraWeight;
                    //发送金额
                    if (pm != null)
                    {
                        // For a "WT_kg" unit the amount is weight × pm.DELIVERY_PRICE rounded to 2
                        // places, for example 1.250 × 12.00 = 15.00. Otherwise it uses the
                        // whole-number quantity, for example 3 × 4.50 = 13.50.
                        if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            lblAmount.Text = Math.Round(Convert.ToDecimal(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text) * (Convert.ToDecimal(pm.DELIVERY_PRICE)), 2).ToString("#0.00");
                        }
                        else
                        {
                            lblAmount.Text = Math.Round(Convert.ToDecimal(string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)) * (Convert.ToDecimal(pm.DELIVERY_PRICE)), 2).ToString("#0.00");
                        }
                    }
                    //发送客户屏
                    if (onLineSubCustomerScreen != null)
                    {
                        // The customer screen receives weight and tare. Its quantity shows the
                        // weight when the quantity box is hidden, and the typed quantity
                        // otherwise.
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                        //发送客户屏数量
                        string qty = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                        onLineSubCustomerScreen.ShowPorductQuantity(qty);
                    }
                    // Byte 0 is a bit set: 0x01 colours clblStable, 0x02 colours clblZero and 0x04
                    // colours clblTara. A set bit shows red and a clear bit shows white. An
                    // exception earlier in this block, such as non-numeric quantity text, skips
                    // these updates for that frame.
                    byte flgs = bytes_weight[0];
                    if ((flgs & 0x01) != 0) clblStable.bColor = System.Drawing.Color.Red;
                    else clblStable.bColor = System.Drawing.Color.White;
                    if ((flgs & 0x02) != 0) clblZero.bColor = System.Drawing.Color.Red;
                    else clblZero.bColor = System.Drawing.Color.White;
                    if ((flgs & 0x04) != 0) clblTara.bColor = System.Drawing.Color.Red;
                    else clblTara.bColor = System.Drawing.Color.White;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        private void txtQuantity_EditValueChanged(object sender, EventArgs e)
        {
            // This recalculation runs only when weighing is off, where the amount comes from the
            // typed quantity alone. With no pm the price is 0, and the result is not padded to two
            // decimals.
            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
            {
                lblAmount.Text = Math.Round(Convert.ToDecimal(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text) * (Convert.ToDecimal(pm == null ? 0 : pm.DELIVERY_PRICE)), 2).ToString();
            }
        }



        private void ManualDelivery_KeyDown(object sender, KeyEventArgs e)
        {
            //功能键 enter
            if (e.KeyCode == Keys.Return)
            {
                if (panelProduct.Visible)
                {
                    // Enter first confirms a positive typed quantity while the product panel is
                    // shown. If that does not apply, it falls through to confirming a positive
                    // scale weight.
                    if (txtQuantity.Visible&& !string.IsNullOrEmpty(txtQuantity.Text) &&Convert.ToDecimal(txtQuantity.Text)>0)
                    {
                        btnConfirm_Click(null,null);
                        return;
                    }
                }
                if (!string.IsNullOrEmpty(lblProductWeight.Text)&& Convert.ToDecimal(lblProductWeight.Text) > 0)
                {
                    btnConfirm_Click(null, null);
                }
            }
            //功能键 F1
            if (e.KeyCode == Keys.F1)
            {
                // On an "SG" scale, F1 sends a tare command straight to the scale, and F2 sends a
                // zero command. Other scales use the form's tare and clear-tare buttons.
                if (AttratiItem.scaleType == "SG")
                {
                    send_tare("0.1");
                }
                else
                {
                    //执行去皮操作
                    btnTare_Click(null, null);
                }
            }//功能键 F2
            if (e.KeyCode == Keys.F2)
            {
                if (AttratiItem.scaleType == "SG")
                {
                    int i = send_zero();
                }
                else
                {
                    btnClearTare_Click(null, null);
                }
            }//功能键 F3
            // F3 to F6 each call one button handler directly with null arguments, so those
            // handlers must not depend on sender or e.
            if (e.KeyCode == Keys.F3)
            {
                btnFixedTare_Click(null, null);
                //执行快捷键3  固定皮重              
            }//功能键 F4
            if (e.KeyCode == Keys.F4)
            {
                //执行快捷键4  称重操作
                btnWeight_Click(null, null);
            }//功能键 F5
            if (e.KeyCode == Keys.F5)
            {
                //执行完成操作
                btnComplete_Click(null, null);
            }//功能键 F6
            if (e.KeyCode == Keys.F6)
            {
                //执行快捷键6  执行打印上笔操作
                simpleButton1_Click(null, null);
                
            }

        }
    }

}
