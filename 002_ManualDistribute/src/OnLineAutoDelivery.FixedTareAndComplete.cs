/*
 * Handles two button clicks on the auto-delivery form: switching fixed-tare weighing on and off,
 * and completing the current store's delivery document. The fixed-tare handler uses its own button
 * caption as the on/off state and takes one of two scale paths: for scaleType "SG" it calls
 * send_tare and send_zero, otherwise it drives the scale through sHelper and checks the scale's
 * weighing mode before updating the screen. The complete handler checks the plan lines
 * (commandItems), the weighed rows (dimList) and the selected document (sdcModel), builds a JSON
 * body by string concatenation and posts it to the submit endpoint. On success, or when the server
 * reply says the record already exists, it stores the document number in pos.ini through IniWrite,
 * prints, and resets all per-document state.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using PosCommons;
using NLog;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MainProject;
using PrintTemplate;
using PrintTemplate.Model;
using PosCommons.Moudule.DLL;
using PosCommons.Model.Temp;
using DevExpress.XtraEditors;
using PosCommons.UI;
using DevExpress.XtraGrid.Columns;
using MES.WMS.Common;
using IND880.Advance.APIClient.APIServiceReference;
using MES.WMS.Common.SPMES_PTL_API;
#endregion
namespace ManualDistribute
{
    /// <summary>
    /// 自动配送界面
    /// </summary>
    public partial class OnLineAutoDelivery : Form
    {
        #region 固定去皮

        /// <summary>
        /// 固定皮重去皮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            // Any exception is logged at debug level and rethrown, so it still propagates out of
            // the click handler; captions already changed before the throw stay changed.
            try
            {
#region 指定设备类型
                // Holds the result of sHelper.TareScale; only the non-SG path sets and reads it.
                bool t = false;
                // Only the exact value "SG" selects the first path; every other value, including
                // null, goes to the sHelper path.
                if (AttratiItem.scaleType == "SG")
                {
#region 佳斯瑞SG 称重设备
                    //判断是否是称重界面
                    if (this.btnFixedTare.Text.Equals("固定去皮"))
                    {

                        // This check only warns. When no plan line is left with SIGN false, the
                        // product panel is hidden and a message shown, but execution is not
                        // stopped and the tare steps below still run.
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            // SIGN false marks a plan line not yet delivered; for example 4 lines
                            // with one still false gives pCount 1 and no warning.
                            int pCount = commandItems.Count(p => p.SIGN == false);
                            if (pCount <= 0)
                            {
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MessageBoxButtonType.OK, MsgBoxType.MessageBoxIconType.Warning);
                            }
                        }
                        // A tare_weight of 0 means no fixed tare has been loaded into this shared
                        // static yet; a nonzero value from an earlier click is reused without
                        // rereading the login weight.
                        if (PosCommons.CommonMethod.BoxWeight.tare_weight == 0m)
                        {//没皮重数据，去维护
                            //先获取皮重
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                            {
                                // A null or non-positive configured weight stops here, before
                                // tare_weight or any caption is changed.
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                                return;
                            }
                            //确保一定有皮重
                            PosCommons.CommonMethod.BoxWeight.tare_weight = UserLoginModel.WEIGHT ?? 0m;
                            // Switching the caption to 取消固定去皮 is what sends the next click into
                            // the cancel branch; the tare labels turn red to show the mode.
                            panelProduct.Visible = true;
                            deliveryData();
                            // For example a configured WEIGHT of 0.35 stores 0.35 and the label
                            // shows "0.35".
                            lblTaraW.Text = PosCommons.CommonMethod.BoxWeight.tare_weight.ToString();
                            lblChangeBoxMessage.Text = "";
                            btnFixedTare.Text = "取消固定去皮";
                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;
                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                            // The start-delivery button switches to its stop caption and red
                            // colours together with tare mode, so both toggle as one.
                            btnStartDelivery.Text = "停止自动配送";
                            btnStartDelivery.Appearance.BackColor = System.Drawing.Color.Red;
                            btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.Red;

                        }
                        else
                        {//有了皮重
                            // With a tare already stored, the literal "0.1" is passed to send_tare
                            // rather than tare_weight, and no caption is changed on this path, so
                            // the button keeps its 固定去皮 caption.
                            send_tare("0.1");//自动配送拿皮重进行去皮
                            deliveryData();
                        }
                    }
                    else
                    {
                        // Cancel branch: send_zero is called and captions and colours return to
                        // their normal state. BoxWeight.tare_weight is not reset, so the next
                        // switch-on takes the stored-tare path.
                        send_zero();
                        tWeight = 0;
                        panelProduct.Visible = false;
                        tWeight = 0;
                        lblTaraW.Text = "0.000";
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                        btnStartDelivery.Text = "开始自动配送";
                        // The light green (128, 255, 128) is the idle look of the start button;
                        // the complete handler restores the same values.
                        btnStartDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        // The secondary customer screen is optional; passing null to
                        // ShowPorductPanl clears its product panel.
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                        }
                    }//end
#endregion
                }
                else
                {
#region 嘉华托利多称重设备
                    //判断是否是称重界面
                    if (this.btnFixedTare.Text.Equals("固定去皮"))
                    {
                        // Each link from sHelper down to CurrentScale is checked; any missing or
                        // disconnected piece makes the click return without a message.
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        //先看看 是否去过皮 如果已经去过皮  提示消息框
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {//称重数量 就是净重 如果是净重 代表已去皮
                            // A scale already in net mode has an active tare, so the fixed tare is
                            // never applied on top of it.
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                            return;
                        }
                        // Same warn-only plan check as the SG path; execution continues after the
                        // message.
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int pCount = commandItems.Count(p => p.SIGN == false);
                            if (pCount <= 0)
                            {
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MessageBoxButtonType.OK, MsgBoxType.MessageBoxIconType.Warning);
                            }
                        }
                        // Same rule as the SG path: the login weight is loaded only when no tare
                        // is stored yet, and a null or non-positive weight aborts.
                        if (PosCommons.CommonMethod.BoxWeight.tare_weight == 0m)
                        {
                            //先获取皮量
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                                return;
                            }
                            //确保一定有皮重
                            PosCommons.CommonMethod.BoxWeight.tare_weight = UserLoginModel.WEIGHT ?? 0m;
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            // The decimal tare is converted to double for TareScale. If it returns
                            // false, tare_weight has already been stored but no caption changes
                            // and deliveryData is not called.
                            t = sHelper.TareScale((double)PosCommons.CommonMethod.BoxWeight.tare_weight, false);
                            if (!t) return;
                            deliveryData();
                        }
                        else
                        {
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            // Stored tare from an earlier click is sent again without rereading
                            // the login weight.
                            t = sHelper.TareScale((double)PosCommons.CommonMethod.BoxWeight.tare_weight, false);
                            if (!t) return;
                            deliveryData();
                        }
                        // Captions change only after the scale itself reports net mode, so the
                        // button follows the scale's real state; if it stays in gross mode, the
                        // button keeps 固定去皮 and the next click tries again.
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == enumScaleWeighingMode.NetWeighing)
                        {
                            panelProduct.Visible = true;
                            deliveryData();
                            // On this path tWeight receives the tare amount, while the SG path
                            // writes the tare into lblTaraW instead.
                            tWeight = PosCommons.CommonMethod.BoxWeight.tare_weight;
                            lblChangeBoxMessage.Text = "";
                            btnFixedTare.Text = "取消固定去皮";
                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;
                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                            btnStartDelivery.Text = "停止自动配送";
                            btnStartDelivery.Appearance.BackColor = System.Drawing.Color.Red;
                            btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.Red;
                        }
                    }
                    else
                    {
                        //判断称重是否在去皮状态   在去皮状态 那么执行取消去皮
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        // ClearScale runs first, and the captions return to normal only if the
                        // scale then reports gross mode; otherwise tWeight is already 0 but the
                        // button still reads 取消固定去皮.
                        sHelper.ClearScale();//清除
                        tWeight = 0;
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == enumScaleWeighingMode.GrossWeighing)
                        {
                            panelProduct.Visible = false;
                            tWeight = 0;
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);
                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ShowPorductPanl(null);
                            }
                        }//end if
                    }//end
#endregion
                }
#endregion
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace.
                logger.Debug("固定去皮异常：" + ex.Message);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// 自动配送完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComplete_Click(object sender, EventArgs e)
        {
            // Every failure after this point, such as a failed post, a reply that is not a JSON
            // object or a reply without "code", lands in the catch, which re-enables the button
            // and shows the generic failure message.
            try
            {
                // The light-picking controller is disconnected before any check, so even a
                // rejected completion leaves it disconnected; isNotOpen is set only on the two
                // success paths.
                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                }
                #region 数据筛选
                //要货单中有商品的录入自动配送数量！
                if (commandItems != null && commandItems.Count > 0)
                {
                    // When the plan has lines but the delivery grid has no rows, the handler
                    // returns without any message.
                    if (gvData.RowCount > 0)
                    {
                        #region 筛选要货单并按要货单做判断
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            // Every plan line must be marked SIGN true; a single undelivered line
                            // blocks completion.
                            int pCount = commandItems.Count(p => p.SIGN == false);
                            if (pCount > 0)
                            {
                                MessageUtil.ShowMessageBox("还有要货商品未配送完毕,不能完成!", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                                return;
                            }
                        }
                        #endregion
                        //需要进行称重才能完成
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            // Weighing is required unless IS_WEIGHT is exactly "N" (null, empty
                            // and any other value all require it). BOX_ID null or 0 counts as not
                            // boxed; for example BOX_IDs 5, null and 7 give 1 and block
                            // completion.
                            int ReturnV = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (ReturnV > 0)
                            {
                                MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                    #region 筛选门店数据
                       // A selected document is required before the body is built, because DOC_ID
                       // is written into every object and into the URL.
                       if (sdcModel == null)
                    {//判断是否门店
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                        return;
                    }
                    #endregion
                }
                else { 
                    #region 门店数据筛选
                    //没有商品的完成直接提交数据
                    if (sdcModel == null)
                    {//判断是否门店
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                        return;
                    }
                    // An empty DOC_ID returns silently; a null DOC_ID does not equal "" and passes
                    // this check.
                    if (sdcModel.DOC_ID == "")
                    {
                        return;
                    }
                    #endregion
                }
                #endregion
                #region 推送接口数据

                // The request body is built by string concatenation: text values are wrapped in
                // quotes and numbers come from ToString() on the model fields.
                StringBuilder sbDelivery = new StringBuilder();
                string HeDelivery = "";


                #region 门店要货的方式 
                if (commandItems != null && commandItems.Count > 0)
                {
                    #region 获取配送数据
                    // Result shape with plan lines:
                    // {"doc":{"docId":…,"scaleId":…,"scaleType":…,"loginName":…},"item":[{…},{…}],"box":[{…}]}.
                    // The outer object stays open until HeDelivery is assembled.
                    sbDelivery.Append("{\"doc\":");
                    sbDelivery.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\",\"scaleType\":\""+ PSsingleChoose + "\",\"loginName\":\"" + UserLoginModel.PARTY_ID + "\"}");
                    // Each item object ends with "}," and only the comma after the last one is
                    // removed later.
                    if (dimList != null && dimList.Count > 0)
                    {
                        sbDelivery.Append(",\"item\":[");
                        foreach (DeliveryItemDtlModel dModel in dimList)
                        {
                            // tareQuantity is filled from RETURN_QUANTITY, and retnQuantity is
                            // always 0.
                            sbDelivery.Append(
                                                "{" +
                                                "\"docId\":\"" + sdcModel.DOC_ID + "\""
                                                + ",\"lineNo\":" + dModel.LINE_NO.ToString()
                                                + ",\"productId\":\"" + dModel.PRODUCT_ID + "\""
                                                + ",\"quantity\":" + dModel.QUANTITY.ToString()
                                                + ",\"tareQuantity\":" + dModel.RETURN_QUANTITY.ToString()
                                                + ",\"retnQuantity\":0"
                                            );
                            // Same IS_WEIGHT rule as the check above: with weighing the row's real
                            // BOX_ID is sent, without weighing every item gets boxId 1.
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                sbDelivery.Append(",\"minorQuantity\":" + dModel.MINOR_QUANTITY.ToString()
                                                                            + ",\"deliveryQuantity\":" + dModel.DELIVERY_QUANTITY.ToString()
                                                                            + ",\"yhQuantity\":" + dModel.YH_QUANTITY.ToString()
                                                                            + ",\"weight\":" + dModel.WEIGHT.ToString()
                                                                            + ",\"boxId\":" + dModel.BOX_ID.ToString()
                                                                            + ",\"scaleId\":\"" + scaleId + "\""
                                                                            + ",\"syncDate\":\"" + dModel.CREATED_DATETIME + "\"},"
                                                );
                            }
                            else //直接提交(做一个假的箱编号)
                            {
                                sbDelivery.Append(",\"minorQuantity\":" + dModel.MINOR_QUANTITY.ToString()
                                                                            + ",\"deliveryQuantity\":" + dModel.DELIVERY_QUANTITY.ToString()
                                                                            + ",\"yhQuantity\":" + dModel.YH_QUANTITY.ToString()
                                                                            + ",\"weight\":" + dModel.WEIGHT.ToString()
                                                                            + ",\"boxId\":1"
                                                                            + ",\"scaleId\":\"" + scaleId + "\""
                                                                            + ",\"syncDate\":\"" + dModel.CREATED_DATETIME + "\"},"
                                                );
                            }
                            //end if
                        }//end
                    }//end
                    // TrimEnd(',') removes the last item's comma before the array is closed, so
                    // for two items "{…},{…}," becomes "{…},{…}]".
                    string HeDelivery1 = sbDelivery.ToString().TrimEnd(',') + "]";
                    #endregion

                    #region 获取装箱数据
                    StringBuilder sbBox = new StringBuilder();
                    string HeDeliveryBox = "";
                    // The box array is added only when dbm has entries; otherwise HeDeliveryBox
                    // stays "" and the body has no "box" key.
                    if (dbm != null && dbm.Count > 0)
                    {
                        sbBox.Append(",\"box\":[");
                        foreach (DeliveryBoxModel boxModel in dbm)
                        {
                            sbBox.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\""
                                                                        + ",\"boxId\":" + boxModel.BOX_ID.ToString()
                                                                        + ",\"weight\":" + boxModel.WEIGHT.ToString()
                                                                        + ",\"boxWeight\":" + boxModel.BOX_WEIGHT.ToString()
                                                                        + ",\"scaleId\":\"" + scaleId + "\"},"
                                                                        );
                        }
                        HeDeliveryBox = sbBox.ToString().TrimEnd(',') + "]";
                    }//end
                    #endregion
                    // The final brace closes the outer object opened by {"doc":.
                    HeDelivery = HeDelivery1 + HeDeliveryBox + "}";
                }
                else 
                {
                    // With no plan lines, PSsingleChoose "1" is refused; any other value submits
                    // the header alone, marked orderType AUTO.
                    if (PSsingleChoose == "1") 
                    {
                        MessageUtil.ShowMessageBox("商品配送方案没有商品，请确认是否选择正确！", MsgBoxType.MessageBoxIconType.Warning);
                        return;
                    }
                    sbDelivery.Append("{\"doc\":{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\",\"scaleType\":\"" + PSsingleChoose + "\",\"loginName\":\"" + UserLoginModel.PARTY_ID + "\",\"orderType\":\"AUTO\"}}");
                    HeDelivery = sbDelivery.ToString();
                }
                #endregion
                #endregion

                // The button stays disabled during the synchronous post; every later exit,
                // including the catch, enables it again.
                btnComplete.Enabled = false;
                // The document id goes both in the query string and in the body.
                string urlDelivery = urlNet.ToString() + "api/system/factory/delivery/submit?docId=" + sdcModel.DOC_ID;
                logger.Debug("接口请求地址:"+urlDelivery.ToString());
                logger.Debug("接口传输参数:" + HeDelivery.ToString());
                var JsonConDelivery = RestClient.postHttp(urlDelivery, HeDelivery.ToString());
                logger.Debug("接口返回信息:" + JsonConDelivery);
                JObject deliveryJobj = (JObject)JsonConvert.DeserializeObject(JsonConDelivery);
                // Only code "0" counts as success; a numeric 0 and a string "0" both give "0"
                // through ToString().
                if ("0".Equals(deliveryJobj["code"].ToString()))
                {
                    // The completed document number is stored under [System] OrderNo in pos.ini.
                    IniWrite("System", "OrderNo", sdcModel.DOC_ID, ".\\pos.ini");
                    btnComplete.Enabled = true;
                    #region 数据返回成功输出打印数据
                    // Printing happens only when the reply has a non-empty data object;
                    // printOrderData receives the whole reply, and the template runs only when
                    // headers and items then both hold entries.
                    if (deliveryJobj.Property("data") != null)
                    {
                        JObject mUploadResultList = JsonConvert.DeserializeObject<JObject>(deliveryJobj["data"].ToString());

                        if (mUploadResultList != null && mUploadResultList.Count > 0)
                        {
                            printOrderData(deliveryJobj);
                            if (headers.Count > 0 && items.Count > 0)
                            {
                                object invokeResult = null;
                                // The template is called through DllInvoke by assembly, type and
                                // method name with headers, items and boxItems. A returned false
                                // shows a print-failure message; a null result is ignored.
                                DllInvoke.Invoke("PrintTemplate.dll",
                                                                "PrintTemplate.Run",
                                                                 "OnLinePrintDeliveryTemplate",
                                                                  new object[] { headers, items, boxItems }, out invokeResult);
                                if (invokeResult != null)
                                {
                                    if ((bool)invokeResult == false)
                                    {
                                        MessageUtil.ShowMessageBox("打印失败.", MessageUtil.MB_TYPE_ERROR);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region 清除数据
                    // Resets everything tied to this document. dimList is cleared in place rather
                    // than replaced, so the customer screen below is rebound to the same, now
                    // empty, list.
                    if (dimList != null)
                        dimList.Clear();
                    gcData.DataSource = null;
                    lblStoreName.Text = "";
                    postingDate.Text = "";
                    clearData();
                    dmodel = null;
                    dbm = null;
                    btnComplete.Enabled = true;
                    // sdcModel is cleared only after the print block and IniWrite, both of which
                    // read DOC_ID.
                    sdcModel = null;
                    deleteTemp();//删除本次配货的数据
                    tWeight = 0;
                    autoData();
                    lblChangeBoxMessage.Text = "";
                    lblBoxDeviationMessage.Text = "";
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                        // The customer screen is rebound to the emptied delivery list and the
                        // current plan, at the current focused rows.
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                    }
                    #endregion
                    #region #RMS-673 避免不点击停止配送按钮,导致下一单没有点击开始配送
                    // The start button is forced back to its idle caption and colours, so the next
                    // document starts from the start state even if delivery was never stopped.
                    if (!btnStartDelivery.Text.Equals("开始自动配送"))
                    {
                        btnStartDelivery.Text = "开始自动配送";
                        btnStartDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);
                    }
                    #endregion
                    // After a successful completion the controller is disconnected again and
                    // isNotOpen is set to true.
                    if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        //结束前断开IP
                        SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                }
                else
                {
                    btnComplete.Enabled = true;
                    // These two reply texts mean the server already holds the document (record
                    // already exists, document already completed). They are handled like success:
                    // the number is stored, print(DOC_ID) prints it, and the same cleanup runs.
                    if (JsonConDelivery.Contains("数据库中已存在该记录") || JsonConDelivery.Contains("已完成此单据"))
                    {
                        string ssd = sdcModel.DOC_ID;
                        IniWrite("System", "OrderNo", ssd, ".\\pos.ini");
                        print(sdcModel.DOC_ID);
                        #region 清除数据
                        if (dimList != null)
                            dimList.Clear();
                        gcData.DataSource = null;
                        lblStoreName.Text = "";
                        postingDate.Text = "";
                        clearData();
                        dmodel = null;
                        dbm = null;
                        deleteTemp();//删除本次配货的数据
                        tWeight = 0;
                        sdcModel = null;
                        autoData();
                        lblChangeBoxMessage.Text = "";
                        lblBoxDeviationMessage.Text = "";
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        }
                        #endregion
                        #region #RMS-673 避免不点击停止配送按钮,导致下一单没有点击开始配送
                        if (!btnStartDelivery.Text.Equals("开始自动配送"))
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        }
                        #endregion
                        if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            //结束前断开IP
                            SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                            AttrClass.isNotOpen = true;
                        }
                    }
                    else
                    {
                        // Any other failure keeps all document state, so the user can press
                        // complete again.
                        MessageUtil.ShowMessageBox("单店完成失败，请稍后再试！", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                        logger.Debug("单店完成异常接口：" + msg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The button is enabled again here, even if the failure came before it was
                // disabled.
                btnComplete.Enabled = true;
                MessageUtil.ShowMessageBox("单店完成失败，请稍后再试！", "提示信息", MsgBoxType.MessageBoxIconType.Warning);
                logger.Debug("单店完成异常：" + ex.Message);
            }

        }



        /// <summary>
        /// 设置元素
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="path"></param>
        public void IniWrite(string section, string key, string value, string path)
        {
            // Passes the four arguments unchanged to WritePrivateProfileString; both completion
            // paths call it with section System, key OrderNo and the path .\pos.ini.
            WritePrivateProfileString(section, key, value, path);
        }
    }
}
