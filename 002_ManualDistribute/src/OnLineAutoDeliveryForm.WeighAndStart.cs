/*
 * Drives the whole-box weighing, pick-to-light, store-order voiding and automatic-delivery
 * controls of the delivery form, all sharing the form's state: dimList (delivered detail lines),
 * maxBox (current box number), tWeight (tare), sdcModel (selected store document) and commandItems
 * (order lines whose SIGN marks them done). Whole-box weighing reads a gross weight, checks it
 * against the current box's item weights plus tare, posts it to the weighBox endpoint and then
 * moves maxBox to the next box. Voiding posts cancelDoc, may print the returned delivery, resets
 * tare and box counter and reloads the order list through autoData. The start/stop button's text
 * serves as the automatic-delivery state flag, and weighing and voiding both reset it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using NLog;
using PosCommons.Model.DistributeModel;
using PosCommons.UI;
using DevExpress.XtraEditors;
using System.Diagnostics;
using PosCommons.Model.UserModel;
using PrintTemplate;
using PosCommons.CommonMethod;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using PosCommons.Model.Temp;
using IND880.Advance.APIClient.APIServiceReference;
using MES.WMS.Common.SPMES_PTL_API;
using PosCommons.Moudule.DLL;
using System.Drawing;
using PosCommons.CustomerScreen;
using MainProject;
using PosCommons;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        //整筐称重
        private void btnWeight_Click(object sender, EventArgs e)
        {
            // Any exception, including a reply that is not JSON or lacks "msg" or "code", lands in
            // the catch, which re-enables the weigh button and logs the message.
            try
            {
                // Scale type "SG" takes the gross weight from lblProductWeight's text; any other
                // type reads it from the sHelper terminal and also requires that the last line
                // belongs to the current box and that the reading is stable.
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    if (gvData.RowCount > 0)
                    {
                        // Rows in the grid do not guarantee that dimList has entries, so both are
                        // checked before weighing.
                        if (dimList.Count <= 0)
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }

                        send_zero();

                        // Convert.ToDecimal throws on non-numeric label text, which the catch
                        // reports; pWeight is nullable but cannot be null here.
                        decimal? pWeight = Convert.ToDecimal(lblProductWeight.Text);//商品总重
                        // A box_deviation of 0 means the tolerance has not been set yet; it is
                        // filled from UserLoginModel.WEIGHT and kept there, so later presses skip
                        // this lookup, while a null or negative WEIGHT stops the weighing.
                        if (BoxWeight.box_deviation == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }

                            // If WEIGHT is exactly 0 it passes the check but leaves box_deviation
                            // at 0, so the lookup runs again on the next press.
                            BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;

                        }
                        // Clears the previous box's deviation warning so it is not shown for this
                        // box.
                        lblBoxDeviationMessage.Text = "";

                        // Lines with a null BOX_ID count as box 0, and null WEIGHT values count as
                        // 0 kg.
                        decimal tSum = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == maxBox).Sum(p => p.WEIGHT == null ? 0 : p.WEIGHT.Value); //获取当前框的商品总重

                        // Deviation = gross − items in this box − tare; e.g. gross 5.30, items
                        // 4.80, tare 0.40 gives 0.10, which exceeds a tolerance of 0.05 and raises
                        // the warning.
                        decimal sum = (pWeight == null ? 0 : pWeight.Value) - tSum - tWeight;//比较重量的差值 误差值

                        DeliveryItemDtlModel dim = dimList.LastOrDefault(p => p.BOX_ID.GetValueOrDefault() == maxBox);
                        // Only the last line of the current box decides whether the check applies:
                        // a "WT_kg" unit is checked and any other unit is skipped.
                        if (dim != null && !string.IsNullOrEmpty(dim.PRIMARY_UNIT) && dim.PRIMARY_UNIT.Equals("WT_kg"))//种子商品不验证货物重量
                        {
                            // An out-of-range deviation only shows a warning, on the form and on
                            // the customer screen; the box is still posted to the server.
                            if (Math.Abs(sum) > BoxWeight.box_deviation)
                            {
                                lblBoxDeviationMessage.Text = "第" + maxBox.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + sum.ToString() + "公斤]";

                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                }
                            }
                        }

                        // Disabled for the blocking HTTP call and re-enabled on success, on a
                        // server error or in the catch.
                        btnWeight.Enabled = false;

                        StringBuilder parameter = new StringBuilder();
                        // JSON is built by string concatenation: docId and scaleId are quoted,
                        // while boxId, weight and boxWeight are written raw using the current
                        // culture's number format.
                        parameter.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"boxId\":" + maxBox.ToString() +
                                   ",\"weight\":" + pWeight.ToString() + ",\"boxWeight\":" + tWeight.ToString() +
                                    ",\"scaleId\":\"" + scaleId + "\"}");
                        string url_WeighBox = urlNet.ToString() + "api/system/factory/delivery/weighBox";
                        string r_WeighBox = RestClient.postHttp(url_WeighBox, parameter.ToString());
                        JObject jsob_WeighBox = JsonConvert.DeserializeObject(r_WeighBox) as JObject;
                        string msg_WeighBox = jsob_WeighBox["msg"].ToString();
                        // A "code" of "0" means success; any other value shows the server's "msg"
                        // and leaves maxBox unchanged, so the same box can be weighed again.
                        if ("0".Equals(jsob_WeighBox["code"].ToString()))
                        {
                            btnWeight.Enabled = true;
                            logger.Info("框数:" + maxBox.ToString());
                            // The next box is the last detail line's box plus one, or 2 if that
                            // line has no BOX_ID; e.g. a last line in box 3 gives maxBox 4.
                            maxBox = (dimList.LastOrDefault().BOX_ID == null ? 1 : dimList.LastOrDefault().BOX_ID.Value) + 1;

                            // Clears the tare so the next box is tared afresh, which the prompt
                            // below asks the operator to do.
                            btnClearTare_Click(null, null);

                            panelProduct.Visible = false;
                            lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";

                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }


                            // When every command item has SIGN set, automatic delivery is switched
                            // back to its stopped state and the product panels are hidden.
                            if (commandItems != null && commandItems.Count > 0)
                            {
                                int i = commandItems.Count(p => p.SIGN == false);
                                if (i <= 0)
                                {
                                    btnStartDelivery.Text = "开始自动配送";
                                    btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                                    btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                                    panelProduct.Visible = false;

                                    if (onLineSubCustomerScreen != null)
                                    {
                                        onLineSubCustomerScreen.ShowPorductPanl(null);
                                    }
                                }
                            }

                        }
                        else
                        {
                            btnWeight.Enabled = true;
                            MessageUtil.ShowMessageBox(msg_WeighBox, "提示信息", MsgBoxType.MSG_ERROR);
                            return;
                        }


                    }
                    else
                    {
                        MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                        return;
                    }

                }
                else
                {
                    // Non-SG scale: the same sequence as above, with the weight taken from the
                    // terminal's gross reading.
                    if (gvData.RowCount > 0)
                    {
                        if (dimList.Count <= 0)
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }

                        // Weighs only when the last detail line is in the current box; after a box
                        // is posted maxBox is one higher, so a second press returns silently until
                        // a line is added to the new box.
                        int? bId = dimList.LastOrDefault().BOX_ID;
                        int unBox = maxBox;

                        if (bId !=unBox)
                        {
                            return;
                        }
                        // An unstable reading is rejected with the same "no product data" message
                        // used for an empty list.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            sHelper.ClearScale();

                            // The terminal's gross weight value is cast to decimal, so pWeight
                            // always has a value here.
                            decimal? pWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;//商品总重
                            if (BoxWeight.box_deviation == 0)
                            {
                                if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                    return;
                                }

                                BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;

                            }
                            lblBoxDeviationMessage.Text = "";

                            decimal tSum = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == maxBox).Sum(p => p.WEIGHT == null ? 0 : p.WEIGHT.Value); //获取当前框的商品总重

                            // Same deviation rule as the SG branch: gross minus this box's item
                            // weights minus the tare tWeight.
                            decimal sum = (pWeight == null ? 0 : pWeight.Value) - tSum - tWeight;//比较重量的差值 误差值

                            DeliveryItemDtlModel dim = dimList.LastOrDefault(p => p.BOX_ID.GetValueOrDefault() == maxBox);
                            if (dim != null && !string.IsNullOrEmpty(dim.PRIMARY_UNIT) && dim.PRIMARY_UNIT.Equals("WT_kg"))//种子商品不验证货物重量
                            {
                                if (Math.Abs(sum) > BoxWeight.box_deviation)
                                {
                                    lblBoxDeviationMessage.Text = "第" + maxBox.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + sum.ToString() + "公斤]";

                                    if (onLineSubCustomerScreen != null)
                                    {
                                        onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                    }
                                }
                            }

                            btnWeight.Enabled = false;

                            StringBuilder parameter = new StringBuilder();
                            parameter.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"boxId\":" + maxBox.ToString() +
                                       ",\"weight\":" + pWeight.ToString() + ",\"boxWeight\":" + tWeight.ToString() +
                                        ",\"scaleId\":\"" + scaleId + "\"}");
                            string url_WeighBox = urlNet.ToString() + "api/system/factory/delivery/weighBox";
                            string r_WeighBox = RestClient.postHttp(url_WeighBox, parameter.ToString());
                            JObject jsob_WeighBox = JsonConvert.DeserializeObject(r_WeighBox) as JObject;
                            string msg_WeighBox = jsob_WeighBox["msg"].ToString();
                            if ("0".Equals(jsob_WeighBox["code"].ToString()))
                            {
                                btnWeight.Enabled = true;
                                // Same box advance as the SG branch, but without logging the box
                                // number.
                                maxBox = (dimList.LastOrDefault().BOX_ID == null ? 1 : dimList.LastOrDefault().BOX_ID.Value) + 1;

                                btnClearTare_Click(null, null);

                                panelProduct.Visible = false;
                                lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";

                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }


                                if (commandItems != null && commandItems.Count > 0)
                                {
                                    int i = commandItems.Count(p => p.SIGN == false);
                                    if (i <= 0)
                                    {
                                        btnStartDelivery.Text = "开始自动配送";
                                        btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                                        btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                                        panelProduct.Visible = false;

                                        if (onLineSubCustomerScreen != null)
                                        {
                                            onLineSubCustomerScreen.ShowPorductPanl(null);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                btnWeight.Enabled = true;
                                MessageUtil.ShowMessageBox(msg_WeighBox, "提示信息", MsgBoxType.MSG_ERROR);
                                return;
                            }
                        }
                        else
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }

                    }
                }
            }
            catch (Exception ee)
            {
                // Re-enables the button that may have been disabled before the HTTP call, so the
                // operator can retry.
                btnWeight.Enabled = true;
                MessageUtil.ShowMessageBox("整框称重失败，请稍后再试！", "提示信息");
                logger.Debug("整框称重异常：" + ee.Message);
            }
        }

        /// <summary>
        /// 称重完成 通知下一个商品显示
        /// </summary>
        /// <param name="ParObject"></param>
        private void SendNext(object ParObject)
        {
            // The argument is turned into a string; an empty value is logged as the last product
            // before it is passed on.
            string rt = ParObject.ToString();

            if (!string.IsNullOrEmpty(rt))
                LogHelpler.WriteLog("AutoDeliveryForm 当前绿灯产品" + rt);
            else
                LogHelpler.WriteLog("AutoDeliveryForm (最后一个)");

            // Sends the product text to the pick-to-light display; the reply is written by ref
            // into the form-level msg field, which SendProductList also writes.
            SPMES_PTL.SPMES_PTL_ListDspDigit5(rt, ref msg);

            LogHelpler.WriteLog("AutoDeliveryForm 接口返回信息" + msg);
        }


        /// <summary>
        /// Sends only the unsigned command items to the pick-to-light list. They are converted from
        /// the PosCommons model to the PTL API model by a JSON round-trip, so only properties whose
        /// names match carry over.
        /// </summary>
        private void SendProductList(object ParObject)
        {

            List<PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel> allP = (List<PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel>)ParObject;

            List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel> dcList = null;

            // Items with SIGN set are already done and are left out of the list.
            string de = JsonConvert.SerializeObject(allP.Where(w => !w.SIGN).ToList());

            dcList = JsonConvert.DeserializeObject<List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel>>(de);

            // The call returns true on success; on both outcomes the reply in msg is logged.
            if (SPMES_PTL.SPMES_PTL_DspDigit5ListInit(dcList, ref msg))
            {
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递接口返回信息" + msg);
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递成功");
            }
            else
            {
                LogHelpler.WriteLog("AutoDeliveryForm 配送商品传递错误" + msg);
            }

        }

        private void gvData_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // A null BOX_ID reads as 0; any row with a box number above 0 has already been put
            // into a box and is painted pale green.
            int iColumnValue = gvData.GetRowCellValue(e.RowHandle, "BOX_ID") == null ? 0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
            if (iColumnValue > 0)
            {
                e.Appearance.BackColor = Color.PaleGreen;
            }

        }

        private void btnOrderInvalid_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs both a selected store document and dcModel; otherwise it returns without
                // any message.
                if (sdcModel == null) return;
                if (dcModel == null) return;

                // Voiding needs two confirmations: the OK/Cancel prompt and then the Verification
                // dialog.
                DialogResult result = PosCommons.UI.MessageUtil.ShowMessageBox("您确定要作废当前门店的要货单么?", "提示信息", PosCommons.UI.MessageBoxButton.OKCancel);
                if (result == DialogResult.OK)
                {
                    Verification vFm = new Verification();

                    vFm.ShowIcon = false;
                    vFm.ShowInTaskbar = false;
                    if (vFm.ShowDialog() == DialogResult.OK)
                    {
                        if (sdcModel != null)
                        {
                            btnOrderInvalid.Enabled = false;

                            StringBuilder parameter = new StringBuilder();
                            // The payload carries the document, scale id, scale type
                            // PSsingleChoose, login id and pdpm's plan id; a null pdpm throws and
                            // is reported by the catch.
                            parameter.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\",\"scaleType\":\"" + PSsingleChoose + "\",\"loginName\":\"" + UserLoginModel.USER_LOGIN_ID + "\",\"productPlanId\":\"" + pdpm.PLAN_ID + "\"}");
                            string url_cancelDoc = urlNet.ToString() + "api/system/factory/delivery/cancelDoc";
                            string r_cancelDoc = RestClient.postHttp(url_cancelDoc, parameter.ToString());
                            JObject jsob_cancelDoc = JsonConvert.DeserializeObject(r_cancelDoc) as JObject;
                            string msg_cancelDoc = jsob_cancelDoc["msg"].ToString();
                            if ("0".Equals(jsob_cancelDoc["code"].ToString()))
                            {
                                btnOrderInvalid.Enabled = true;

                                // Printing happens only when the reply has a non-empty "data"
                                // object, and then only when headers and items are non-empty after
                                // printOrderData has run on the reply.
                                if (jsob_cancelDoc.Property("data") != null)
                                {
                                    JObject d = JsonConvert.DeserializeObject(jsob_cancelDoc["data"].ToString()) as JObject;

                                    if (d != null && d.Count > 0)
                                    {
                                        printOrderData(jsob_cancelDoc);
                                        if (headers.Count > 0 && items.Count > 0)
                                        {
                                            object returnVal = null;
                                            // The print template is called by DLL, type and method
                                            // name; a false result shows a print-failure message,
                                            // while a null result is ignored.
                                            DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items, boxItems }, out returnVal);
                                            if (returnVal != null)
                                            {
                                                if (!(bool)returnVal)
                                                {
                                                    MessageUtil.ShowMessageBox("打印失败.");
                                                }
                                            }
                                        }
                                    }

                                }

                            }

                            else
                            {
                                // A server error returns before any reset, so the page keeps the
                                // current store's data.
                                btnOrderInvalid.Enabled = true;
                                MessageUtil.ShowMessageBox(msg_cancelDoc, "提示信息", MsgBoxType.MSG_ERROR);
                                return;
                            }

                            //重置皮重
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                // Fixed-tare mode is detected by the button text; resetting
                                // returns the tare labels to their normal captions and colours.
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                            }

                            // Tare and box counter start over, so the next store begins with box
                            // 1.
                            tWeight = 0;
                            maxBox = 1;

                            // Only an IS_WEIGHT of exactly "N" skips clearing the tare; null,
                            // empty or any other value clears it.
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                btnClearTare_Click(null, null);
                            }


                            clearData();//清空页面数据
                            //自动配送
                            if (!btnStartDelivery.Text.Equals("开始自动配送"))
                            {
                                // Voiding also stops automatic delivery if it was running.
                                btnStartDelivery.Text = "开始自动配送";
                                btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                                btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                            }

                            autoData();//再次查询执行单
                            if (onLineSubCustomerScreen != null)
                            {
                                // After the reload the customer screen hides the product panel and
                                // shows the new plan list at the focused row.
                                onLineSubCustomerScreen.ShowPorductPanl(null);
                                onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                            }

                        }


                    }
                }
            }
            catch (Exception ee)
            {
                btnOrderInvalid.Enabled = true;
                MessageUtil.ShowMessageBox("作废要货单失败，请稍后再试！", "提示信息");
                logger.Debug("作废要货单异常：" + ee.Message);
            }
        }

        private void btnStartDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                // Automatic delivery needs a selected store whose status is exactly "OPEN".
                if (sdcModel == null)
                {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息");
                    return;
                }
                if (sdcModel.STORE_STATUS_ID != "OPEN")
                {
                    MessageUtil.ShowMessageBox("门店营业状态异常，需联系运营中心调整为营业中后才可配送！", "信息提示", MsgBoxType.MSG_WARN);

                    return;
                }

                // If command items exist and all are signed, delivery is put into its stopped
                // state; a warning is shown only when it was not already running. A null or empty
                // list skips this check.
                if (commandItems !=null &&commandItems.Count > 0)
                {
                    int i = commandItems.Count(p => p.SIGN == false);

                    if (i <= 0)
                    {
                        if (btnStartDelivery.Text == "停止自动配送")
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                            panelProduct.Visible = false;
                            return;
                        }
                        else
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                            panelProduct.Visible = false;
                            PosCommons.UI.MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MSG_WARN);
                            return;
                        }
                    }

                }

                // Starting on a non-SG scale needs the terminal out of gross-weighing mode,
                // meaning tared, unless IS_WEIGHT is "N"; the SG branch checks nothing.
                if (btnStartDelivery.Text == "开始自动配送")
                {
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                        {
                        }
                        else
                        {
                            if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.GrossWeighing)
                            {
                                MessageUtil.ShowMessageBox("请先去皮.", "提示信息");
                                return;
                            }
                            // Logs the weighing mode at Error level even when the check has
                            // passed.
                            logger.Error("状态:" + sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode.ToString() + "，"+ enumScaleWeighingMode.GrossWeighing.ToString());
                        }
                    }

                }


                // The button text toggles the state: "停止自动配送" means running, so a press stops
                // delivery; any other text starts it.
                if (btnStartDelivery.Text == "停止自动配送")
                {
                    btnStartDelivery.Text = "开始自动配送";
                    btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                    btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                    panelProduct.Visible = false;

                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                    }
                }
                else
                {
                    btnStartDelivery.Text = "停止自动配送";
                    btnStartDelivery.Appearance.BackColor = Color.Red;
                    btnStartDelivery.Appearance.BorderColor = Color.Red;
                    panelProduct.Visible = true;
                    // The button is switched to its red running state before deliveryData starts
                    // delivery.
                    deliveryData();//开始配送
                }
            }
            catch (Exception ee)
            {
                MessageUtil.ShowMessageBox("自动配送失败，请稍后再试！", "提示信息");
                logger.Error("btnStartDelivery_Click erro " + ee.Message);
            }
        }
    }
}
