/*
 * Drives scale-based manual picking for one store order at a time, with separate paths for the
 * "SG" scale (send_tare/send_zero and label text) and for the networked scale reached through
 * sHelper. The tare and clear buttons set tWeight, which the next whole-crate weighing stores as
 * that crate's BOX_WEIGHT and then resets. Crate weighing compares the gross reading against the
 * summed weight of items not yet in a crate, stamps those items with the next crate number,
 * appends the crate to dbm and writes a snapshot to SDdata.txt. Completion posts dimList and dbm
 * as JSON, prints, and clears all shared state.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.APIServiceReference;
using MainProject;
using MES.WMS.Common;
using MES.WMS.Common.SPMES_PTL_API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Moudule;
using PosCommons.Moudule.DLL;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineManualDelivery : PosCommons.Moudule.BaseForm
    {

        /// <summary>
        /// In "SG" mode this only sends send_tare("0.1"). Otherwise each link of the sHelper chain
        /// must exist and be connected, or it returns with no message. The tWeight it sets becomes
        /// the BOX_WEIGHT of the next crate weighed.
        /// </summary>
        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                //固定去皮
                if (AttratiItem.scaleType == "SG") // 电子秤
                {
                    // The return code is not checked, and tWeight is not changed on this path.
                    int res = send_tare("0.1");
                }
                else
                {
                    bool isSuccess = false;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    // The button caption holds the fixed-tare state. The text "取消固定去皮" means fixed
                    // tare is active, and this block switches it back to normal tare.
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {
                            // Tares at the current gross weight and keeps that gross value in
                            // tWeight. If TareScale fails, the captions stay in fixed-tare state.
                            isSuccess = sHelper.TareScale(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            if (!isSuccess) return;
                            tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            // Returning here keeps the zero-mode branch below from taring a second
                            // time.
                            return;
                        }
                    }
                    // Reached when fixed tare is off or the scale is not in tare mode. It acts
                    // only when the scale reports zero mode, so in any other mode the click does
                    // nothing.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.GrossWeighing)
                    {
                        isSuccess = sHelper.TareScale(0, true);
                        if (!isSuccess) return;
                        tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, tWeight and the captions keep whatever values they had reached.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
            }
        }
        //清除皮量
        private void btnClearTare_Click(object sender, EventArgs e)
        {
            // Both scale paths end by putting the fixed-tare button and labels back to the
            // normal-tare captions, which also turns off the fixed-tare state kept in the button
            // text.
            try
            {
                if (AttratiItem.scaleType == "SG") // 电子秤
                {
                    // Copies the shown tare into the current-weight label before zeroing, then
                    // blanks the tare display to 0.000.
                    lblCurrentWeight.Text = lblTaraW.Text + "";
                    int res = send_zero();
                    lblTaraW.Text = "0.000";
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                    {
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                    }
                }
                else
                {
                    // Uses the same silent guard chain as the tare button. If the networked scale
                    // is missing or disconnected, nothing is cleared.
                    if (sHelper == null) return;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    sHelper.ClearScale();
                    // With tWeight at 0, the next crate is recorded with no box weight unless it
                    // is tared again.
                    tWeight = 0;
                    lblTaraW.Text = "0.000";
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                    {
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Returns CARRIER_PARTY_ID from the first PRODUCT_STORE row that matches the store id,
        /// read through a parameterized query into UserModel. Returns an empty string when no row
        /// matches.
        /// </summary>
        private string queryCarrierPartyId(string productStoreId)
        {
            string carrierPartyId = "";
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT * FROM PRODUCT_STORE ");
            sb.Append(" WHERE PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");
            SqlParameter[] sp = new SqlParameter[] {
                new SqlParameter("@PRODUCT_STORE_ID",productStoreId)
            };
            DataBase db = new DataBase();
            List<UserModel> vals = db.GetDataSql<UserModel>(sb.ToString(), sp);
            if (vals.Count > 0)
            {
                carrierPartyId = vals[0].CARRIER_PARTY_ID;
            }
            return carrierPartyId;
        }
        /// <summary>
        /// Maps a status code to its display name: FX_NAME of the first ZDEV_PARAM_CONTENT row with
        /// FL_CODE = statusType and FX_CODE = storeStatus, or an empty string when none matches.
        /// </summary>
        private string getStoreStatus(string statusType, string storeStatus)
        {
            string str = "";
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT * FROM ZDEV_PARAM_CONTENT ");
            sb.Append(" WHERE  FL_CODE=@FL_CODE  AND FX_CODE=@FX_CODE ");
            SqlParameter[] sp = new SqlParameter[] {
                new SqlParameter("@FL_CODE",statusType),
                new SqlParameter("@FX_CODE",storeStatus)
            };
            DataBase db = new DataBase();
            List<ZdevParamContent> vals = db.GetDataSql<ZdevParamContent>(sb.ToString(), sp);
            if (vals.Count > 0)
            {
                str = vals[0].FX_NAME;
            }
            else
            {
                str = "";
            }
            return str;
        }
        //完成操作
        private void btnComplete_Click(object sender, EventArgs e)
        {
            // The light controller is disconnected before any check runs, so the lights go off
            // even when completion is refused further down. A successful response, or one saying
            // the record already exists, runs the same full reset. Any other response leaves the
            // order in place so it can be retried.
            try
            {
                //注销货位灯
                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                {

                    MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                    AttrClass.isNotOpen = true;
                }
                // An empty grid returns here with nothing posted.
                if (gvData.RowCount <= 0) return;

                if (cbCarryBox.Checked) //是否开启整框称重
                {
                    // With whole-crate weighing on, every item line needs a crate number. A null
                    // BOX_ID or a 0 both count as not yet weighed.
                    int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (count > 0)
                    {
                        MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息", MessageBoxButtons.OK);
                        return;
                    }
                }

                // While the product panel shows a product name, an item is still being weighed and
                // completion is refused.
                if (panelProduct.Visible == true && !String.IsNullOrEmpty(lblProductName.Text))
                {
                    MessageUtil.ShowMessageBox("当前正在称重商品：" + lblProductName.Text + ".", "提示信息", MessageBoxButtons.OK);
                    return;
                }
                // The body has the shape
                // {"doc":{docId,scaleId,oldDocId,loginName},"item":[...],"box":[...]}. If dimList
                // is null or empty, json stays an empty string and that is posted.
                StringBuilder jsonSB = new StringBuilder();
                string json = "";
                if (dimList != null && dimList.Count > 0)
                {
                    jsonSB.Append("{\"doc\":");
                    jsonSB.Append("{\"docId\":\"" + NewOrderNo + "\"");
                    jsonSB.Append(",\"scaleId\":\"" + scaleId + "\"");
                    jsonSB.Append(",\"oldDocId\":\"" + OldDocId + "\"");
                    jsonSB.Append(",\"loginName\":\"" + UserLoginModel.PARTY_ID + "\"}");
                    if (dimList != null && dimList.Count > 0)
                    {
                        // Every item carries NewOrderNo as its docId. tareQuantity is filled from
                        // RETURN_QUANTITY, and retnQuantity is always 0.
                        jsonSB.Append(",\"item\":["); //订单子单子
                        foreach (var p in dimList)
                        {
                            jsonSB.Append("{");
                            jsonSB.Append("\"docId\":\"" + NewOrderNo + "\""); //订单号，
                            jsonSB.Append(",\"lineNo\":" + p.LINE_NO.ToString()); //子单号，
                            jsonSB.Append(",\"productId\":\"" + p.PRODUCT_ID + "\""); //商品ID，
                            jsonSB.Append(",\"quantity\":" + p.QUANTITY.ToString()); //订单数量，
                            jsonSB.Append(",\"tareQuantity\":" + p.RETURN_QUANTITY.ToString()); //订单退货数量，
                            jsonSB.Append(",\"retnQuantity\":0"); //实际退货数量
                            // The two branches produce the same fields except boxId. When
                            // IS_WEIGHT is empty or anything other than "N", the item's own BOX_ID
                            // (0 when it has none) is sent. When it is "N", boxId is always 1.
                            if (String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                jsonSB.Append(",\"minorQuantity\":" + p.MINOR_QUANTITY.ToString());
                                jsonSB.Append(",\"deliveryQuantity\":" + p.DELIVERY_QUANTITY.ToString()); //配送数量，
                                jsonSB.Append(",\"yhQuantity\":" + p.YH_QUANTITY.ToString()); //预包数量，
                                jsonSB.Append(",\"weight\":" + p.WEIGHT.ToString()); //重量，
                                jsonSB.Append(",\"boxId\":" + (p.BOX_ID ?? 0).ToString()); //eCode的筐号，
                                jsonSB.Append(",\"scaleId\":\"" + scaleId + "\"");
                                jsonSB.Append(",\"syncDate\":\"" + p.CREATED_DATETIME + "\""); //称重的时间
                                // Each object ends with a comma, and the last one is removed
                                // before the array is closed.
                                jsonSB.Append("},");
                            }
                            else
                            {
                                jsonSB.Append(",\"minorQuantity\":" + p.MINOR_QUANTITY.ToString());
                                jsonSB.Append(",\"deliveryQuantity\":" + p.DELIVERY_QUANTITY.ToString()); //配送数量，
                                jsonSB.Append(",\"yhQuantity\":" + p.YH_QUANTITY.ToString()); //预包数量，
                                jsonSB.Append(",\"weight\":" + p.WEIGHT.ToString()); //重量，
                                jsonSB.Append(",\"boxId\":1");//筐子的id
                                jsonSB.Append(",\"scaleId\":\"" + scaleId + "\"");
                                jsonSB.Append(",\"syncDate\":\"" + p.CREATED_DATETIME + "\""); //称重的时间
                                jsonSB.Append("},");
                            }
                        }
                    }
                    // TrimEnd drops only the final comma before the array is closed, for example
                    // "{a},{b}," becomes "{a},{b}]".
                    string strLIST = jsonSB.ToString().TrimEnd(',') + "]";
                    StringBuilder listsb = new StringBuilder();
                    string listjson = "";
                    // The "box" key appears only when at least one crate has been weighed.
                    // Otherwise listjson stays empty and the body has no box array.
                    if (dbm != null && dbm.Count > 0)
                    {
                        listsb.Append(",\"box\":[");
                        foreach (var p in dbm)
                        {
                            listsb.Append("{\"docId\":\"" + NewOrderNo + "\"");    //订单号，
                            listsb.Append(",\"boxId\":" + p.BOX_ID.ToString());  //eCode的筐号，
                            // WEIGHT is the gross reading taken when the crate was weighed.
                            // BOX_WEIGHT is the tWeight that was recorded with it.
                            listsb.Append(",\"weight\":" + p.WEIGHT.ToString());  //posiflex识别的总重量，
                            listsb.Append(",\"boxWeight\":" + p.BOX_WEIGHT.ToString());  //称重筐读取的重量，
                            listsb.Append(",\"scaleId\":\"" + scaleId + "\"");
                            listsb.Append("},");
                        }
                        listjson = listsb.ToString().TrimEnd(',') + "]";
                    }
                    // The final brace closes the outer object opened by {"doc":. The doc object
                    // itself was already closed after loginName.
                    json = (strLIST + listjson).ToString() + "}";
                }
                // The endpoint path is appended directly, so UrlStr has to end with a slash.
                string ServUrl = UrlStr.ToString() + "api/system/factory/delivery/replenish";
                string result = RestClient.postHttp(ServUrl, json.ToString());
                // The response must be a JSON object with a "msg" property. Without one, the
                // exception lands in the catch block's message box.
                JObject parsedResult = JsonConvert.DeserializeObject<JObject>(result);
                string msg = parsedResult["msg"].ToString();
                // Success is judged by the reply's code field being "0".
                if ("0".Equals(parsedResult["code"].ToString()))
                {
                    //write ini
                    IniWrite("System", "SDOrderNo", NewOrderNo, ".\\pos.ini");
                    btnComplete.Enabled = true;
                    // Printing happens only when the response has a non-empty "data" object.
                    // printOrderData fills headers, items and boxItems from the response, and
                    // these are passed to the delivery template. A null result is ignored, and
                    // false shows a print-failure message.
                    if (parsedResult.Property("data") != null)
                    {
                        JObject data = JsonConvert.DeserializeObject<JObject>(parsedResult["data"].ToString());
                        if (data != null && data.Count > 0)
                        {
                            printOrderData(parsedResult);
                            if (headers.Count > 0 && items.Count > 0)
                            {
                                object str;
                                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { this.headers, this.items, this.boxItems }, out str);
                                if (str != null)
                                {
                                    if (!(bool)str)
                                    {
                                        MessageUtil.ShowMessageBox("打印失败.", 3);
                                    }
                                }
                            }
                        }
                    }
                    // dimList is cleared before the customer display is rebound, so
                    // DeliveryBindData receives the empty list. Unless IS_WEIGHT is "N", the scale
                    // is re-tared or cleared for the next store.
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    gcData.DataSource = null;
                    lblStoreName.Text = "";
                    clearData();
                    dmodel = null;
                    dbm = null;
                    if (String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (AttratiItem.scaleType == "SG") // 电子秤
                        {
                            int res = send_tare("0.1");
                            cbCarryBox.Enabled = true;
                        }
                        else
                        {
                            sHelper.ClearScale();
                            cbCarryBox.Enabled = true;
                        }
                    }
                    // deleteTemp runs only after the in-memory order state has been dropped.
                    deleteTemp();
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                        onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                        onLineSubCustomerScreen.PlanBindData(null, 0);
                        onLineSubCustomerScreen.StoreData("");
                    }
                    lblBoxDeviationMessage.Text = "";
                    deliveryCommandHeaderModel = null;
                    deliveryCommandItemModel = null;
                    tWeight = 0;
                }
                else
                {
                    logger.Debug("参数:" + json.ToString());
                    // A server reply saying the record already exists is treated as an order
                    // already submitted. print(NewOrderNo) runs in place of printing from response
                    // data, followed by the same reset.
                    if (msg.Contains("数据库中已存在该记录"))
                    {
                        //write ini
                        IniWrite("System", "SDOrderNo", NewOrderNo, ".\\pos.ini");
                        print(NewOrderNo);
                        if (dimList != null)
                        {
                            dimList.Clear();
                        }
                        gcData.DataSource = null;
                        lblStoreName.Text = "";
                        clearData();
                        dmodel = null;
                        dbm = null;
                        if (String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            if (AttratiItem.scaleType == "SG") // 电子秤
                            {
                                int res = send_tare("0.1");
                                cbCarryBox.Enabled = true;
                            }
                            else
                            {
                                sHelper.ClearScale();
                                cbCarryBox.Enabled = true;
                            }
                        }
                        deleteTemp();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                            onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                            onLineSubCustomerScreen.PlanBindData(null, 0);
                            onLineSubCustomerScreen.StoreData("");
                        }
                        lblBoxDeviationMessage.Text = "";
                        deliveryCommandHeaderModel = null;
                        deliveryCommandItemModel = null;
                        tWeight = 0;
                    }
                    else
                    {
                        // Other failures keep dimList, dbm and the grid as they are, so the
                        // operator can press complete again. The request body is logged above.
                        MessageUtil.ShowMessageBox("单店完成失败，请稍后再试！", "提示信息", MessageBoxButtons.OK);
                        logger.Debug("单店完成异常接口：" + msg);
                        return;
                    }

                }

            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
            }
        }
        #region iniWrite
        //声明写INI文件的API函数 
        /// <summary>
        /// Writes one key through the Win32 WritePrivateProfileString call. Its return value is
        /// discarded, so a failed write goes unnoticed.
        /// </summary>
        public void IniWrite(string section, string key, string value, string path)
        {
            WritePrivateProfileString(section, key, value, path);
        }
        #endregion
        private void btnWeight_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty grid makes the click do nothing.
                if (gvData.RowCount > 0)
                {
                    // At least one item must be without a crate, meaning a null or 0 BOX_ID.
                    int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (count <= 0)
                    {
                        MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", MessageBoxButtons.OK);
                        return;
                    }
                    // The "SG" path zeroes with send_zero and takes the gross weight from
                    // lblProductWeight. The other path runs only when the scale reports a stable
                    // weight, calls ClearScale and then reads GrossWeight. The rest of the steps
                    // are the same on both paths.
                    if (AttratiItem.scaleType == "SG") // 电子秤
                    {
                        int res = send_zero();
                        if (dbm == null)
                        {
                            dbm = new List<DeliveryBoxModel>();
                        }
                        // Crate numbers continue from the last crate in the list. An empty dbm
                        // gives 1, and crates 1 and 2 already present give 3.
                        int boxId = 0;
                        if (dbm == null || dbm.Count <= 0)
                        {
                            boxId = 1;
                        }
                        else
                        {
                            boxId = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID) + 1;
                        }

                        // The allowed deviation is taken from UserLoginModel.WEIGHT while it is 0.
                        // A null or negative value stops the weighing before any state changes.
                        if (BoxWeight.box_deviation == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MessageBoxButtons.OK);
                                return;
                            }
                            BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;
                        }

                        lblBoxDeviationMessage.Text = "";
                        DeliveryBoxModel deliveryBoxModel = new DeliveryBoxModel();
                        deliveryBoxModel.BOX_ID = boxId;
                        // Convert.ToDecimal throws if the label text is not numeric, and the catch
                        // block then shows the error.
                        deliveryBoxModel.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                        // Sums WEIGHT over items not yet in a crate, counting a null weight as 0.
                        decimal allWeight = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());
                        deliveryBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                        deliveryBoxModel.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;
                        deliveryBoxModel.BOX_WEIGHT = tWeight;

                        // 电子秤
                        decimal weight = deliveryBoxModel.WEIGHT.GetValueOrDefault() - allWeight - deliveryBoxModel.BOX_WEIGHT.GetValueOrDefault();
                        // The deviation is gross − item total − recorded tare. For example, gross
                        // 12.5, items 10.2 and tare 2.0 give 0.3. With box_deviation 0.2, the
                        // value 0.3 is outside the limit, so the warning is shown on the form and
                        // on the customer display.
                        if (cbCarryBox.Checked)
                        {
                            // The check applies only when the last unassigned item's PRIMARY_UNIT
                            // is "WT_kg". An out-of-range deviation only shows a warning, and the
                            // crate is still recorded below.
                            DeliveryItemDtlModel model = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                            if (model != null && !string.IsNullOrEmpty(model.PRIMARY_UNIT)
                                && model.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                if (Math.Abs(weight) > BoxWeight.box_deviation)
                                {
                                    lblBoxDeviationMessage.Text = "第" + boxId.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + Math.Abs(weight) + "公斤]";
                                    if (onLineSubCustomerScreen != null)
                                    {
                                        onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                    }
                                }
                            }
                        }

                        // Only items whose BOX_ID is null are stamped with the new crate number.
                        // The grid is refreshed after each one.
                        foreach (var p in dimList)
                        {
                            if (!p.BOX_ID.HasValue)
                            {
                                p.BOX_ID = boxId;
                                gcData.RefreshDataSource();
                            }
                        }

                        // tWeight is reset after the crate is stored, so the next crate starts
                        // with no tare unless the operator tares again.
                        dbm.Add(deliveryBoxModel);
                        tWeight = 0;
                        // The snapshot written by saveDeliveryCommandItem includes the crate just
                        // added and the new item crate numbers.
                        deleteTemp();
                        //20181024 称重历史保存
                        saveDeliveryCommandItem();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                            onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        // If the weight is not stable, the click does nothing and gives no
                        // message.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            sHelper.ClearScale();
                            if (dbm == null)
                            {
                                dbm = new List<DeliveryBoxModel>();
                            }
                            int boxId = 0;
                            if (dbm == null || dbm.Count <= 0)
                            {
                                boxId = 1;
                            }
                            else
                            {
                                boxId = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID) + 1;
                            }

                            if (BoxWeight.box_deviation == 0)
                            {
                                if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MessageBoxButtons.OK);
                                    return;
                                }
                                BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;
                            }

                            lblBoxDeviationMessage.Text = "";
                            DeliveryBoxModel deliveryBoxModel = new DeliveryBoxModel();
                            deliveryBoxModel.BOX_ID = boxId;
                            // The gross weight is read from the scale after ClearScale, not from
                            // the form label.
                            deliveryBoxModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                            decimal allWeight = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());
                            deliveryBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                            deliveryBoxModel.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;
                            deliveryBoxModel.BOX_WEIGHT = tWeight;

                            // Uses the same gross − item total − tare formula as the "SG" path.
                            decimal weight = (decimal)deliveryBoxModel.WEIGHT - allWeight - deliveryBoxModel.BOX_WEIGHT.GetValueOrDefault();
                            if (cbCarryBox.Checked)
                            {
                                DeliveryItemDtlModel model = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                                if (model != null && !string.IsNullOrEmpty(model.PRIMARY_UNIT)
                                    && model.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    if (Math.Abs(weight) > BoxWeight.box_deviation)
                                    {
                                        lblBoxDeviationMessage.Text = "第" + boxId.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + Math.Abs(weight) + "公斤]";
                                        if (onLineSubCustomerScreen != null)
                                        {
                                            onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                        }
                                    }
                                }
                            }

                            foreach (var p in dimList)
                            {
                                if (!p.BOX_ID.HasValue)
                                {
                                    p.BOX_ID = boxId;
                                    gcData.RefreshDataSource();
                                }
                            }

                            dbm.Add(deliveryBoxModel);
                            tWeight = 0;
                            deleteTemp();
                            //20181024 称重历史保存
                            saveDeliveryCommandItem();
                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(" ex:" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Reuses dmodel or creates it. The command header and items are overwritten only when
        /// non-null, so earlier values survive a null. The items and box lists go in by reference
        /// to the live dimList and dbm.
        /// </summary>
        public void saveDeliveryCommandItem()
        {
            try
            {
                if (dmodel == null)
                {
                    dmodel = new ManualDeliveryModel();
                }
                if (deliveryCommandHeaderModel != null)
                {
                    dmodel.commandHeader = deliveryCommandHeaderModel;
                }
                if (deliveryCommandItemModel != null)
                {
                    dmodel.commandItems = deliveryCommandItemModel;
                }
                dmodel.items = dimList;
                dmodel.storeStatusId = storeStatusId;
                dmodel.productStoreTypeId = StoreType;
                dmodel.brandCode = BrandName;
                dmodel.box = dbm;
                dmodel.IS_CARRY_BOX = cbCarryBox.Checked;
                dmodel.tareWeight = tWeight;
                // label30 has to hold a date string. Otherwise Convert.ToDateTime throws, the
                // error is logged and shown, and no file is written.
                dmodel.posting_date = Convert.ToDateTime(label30.Text);
                dmodel.ps_mode = label7.Text;
                string json = JsonConvert.SerializeObject(dmodel);
                string strPath = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                //保存txt
                using (StreamWriter sw = new StreamWriter(strPath))
                {
                    sw.WriteLine(json);
                }

            }
            catch (Exception ex)
            {
                logger.Error("saveDeliveryCommandItem" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButtons.OK);
            }
        }
    }
}
