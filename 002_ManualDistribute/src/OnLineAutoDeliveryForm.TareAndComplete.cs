/*
 * Handles the tare, clear-tare, zero, fixed-tare and single-store-complete buttons of the delivery
 * form, and branches on AttratiItem.scaleType: the SG type is driven through send_tare and
 * send_zero, and every other type through sHelper's connected terminal and its current scale. The
 * text of btnFixedTare serves as the fixed-tare mode flag, and each handler reads it to decide
 * what to do, while tWeight, lblTaraW, the mode labels and the start-delivery button are kept in
 * step with that mode. Taring or fixing the tare while unfinished order lines remain switches the
 * form into auto delivery and calls deliveryData. Completing a store posts the document to the
 * server, prints the reply through printOrderData and the print DLL, and then clears the order
 * state for the next store.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule.DLL;
using PosCommons.UI;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        //去皮
        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                bool flag = false;
                // The box-change hint is cleared on every press, even when the tare is refused
                // further down.
                lblChangeBoxMessage.Text = "";
                // Taring needs a chosen store; without one the press only shows a message and the
                // scale gets no command.
                if (sdcModel == null)
                {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息");
                    return;
                }
                if (AttratiItem.scaleType == "SG")
                {
                    // The button reads 取消固定去皮 while fixed tare is active, and in that state an SG
                    // tare press leaves fixed-tare mode instead of taring.
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (commandItems != null && commandItems.Count() > 0)
                        {
                            // Counts order lines still marked SIGN false. When none remain, a hint
                            // says the order's goods are all configured, but the press still goes
                            // on.
                            var ct = commandItems.Count(p => p.SIGN == false);
                            if (ct <= 0)
                            {
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK_CANCEL);
                            }
                        }

                        if (btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            // Puts the labels back to normal tare mode. The SG scale gets no
                            // command on this path.
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            return;
                        }
                        else
                        {
                            if (commandItems != null && commandItems.Count() > 0)
                            {
                                var ct = commandItems.Count(p => p.SIGN == false);
                                if (ct > 0)
                                {
                                    btnStartDelivery.Appearance.BackColor = Color.Red;
                                    btnStartDelivery.Appearance.BorderColor = Color.Red;
                                    btnStartDelivery.Text = "停止自动配送";
                                    panelProduct.Visible = true;
                                    deliveryData();
                                    lblChangeBoxMessage.Text = "";
                                }
                            }
                        }

                    }
                    else
                    {
                        // Outside fixed-tare mode the SG scale gets a tare command with the fixed
                        // argument "0.1", the same call the F1 key makes.
                        send_tare("0.1");
                    }
                }
                else
                {
                    // For other scale types every link from sHelper to the current scale must
                    // exist and the client must be connected. Any gap ends the press silently,
                    // with no message.
                    if (sHelper == null)
                        return;
                    if (sHelper.m_Client == null)
                        return;
                    if (!sHelper.m_Client.IsConnected)
                        return;
                    if (sHelper.m_Client.Terminal == null)
                        return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null)
                        return;

                    if (commandItems != null && commandItems.Count() > 0)
                    {
                        var ct = commandItems.Count(p => p.SIGN == false);
                        if (ct <= 0)
                        {
                            MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK_CANCEL);
                        }
                    }
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        // In fixed-tare mode, with the scale already weighing net, the current
                        // gross reading is sent as the tare and fixed-tare mode ends on success.
                        // In gross mode the flow falls through to the next check instead.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing)
                        {
                            flag = this.sHelper.TareScale(this.sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            if (flag)
                            {
                                // tWeight takes the gross reading read after the tare call, so a
                                // 1.2 kg gross reading gives tWeight 1.2.
                                tWeight = (decimal)this.sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                                return;
                            }
                            else
                            {
                                // A refused tare leaves the labels and tWeight as they were.
                                return;
                            }
                        }
                    }

                    // From gross weighing, TareScale is called with 0 and true. On success tWeight
                    // takes the net reading read after the call; on failure the press ends before
                    // auto delivery can start.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                    {
                        flag = this.sHelper.TareScale(0, true);
                        if (flag)
                        {
                            tWeight = (decimal)this.sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // Remaining lines with SIGN false switch the form into auto delivery: the
                    // start button turns red, the product panel shows and deliveryData runs.
                    if (commandItems != null && commandItems.Count() > 0)
                    {
                        var ct = commandItems.Count(p => p.SIGN == false);
                        if (ct > 0)
                        {
                            btnStartDelivery.Appearance.BackColor = Color.Red;
                            btnStartDelivery.Appearance.BorderColor = Color.Red;
                            btnStartDelivery.Text = "停止自动配送";
                            panelProduct.Visible = true;
                            deliveryData();
                            lblChangeBoxMessage.Text = "";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures end in a message and a debug log, never a thrown exception, so the F1
                // key path cannot raise out of here.
                MessageUtil.ShowMessageBox("去皮失败，请稍后再试！", "提示信息");
                logger.Debug("btnTare异常：" + ex.Message);
            }


        }

        //清除去皮
        private void btnClearTare_Click(object sender, EventArgs e)
        {
            try
            {
                if (AttratiItem.scaleType == "SG")
                {
                    // Clearing the tare works only while fixed tare is off. With a fixed tare
                    // active the press does nothing, so a fixed tare must be cancelled through its
                    // own button.
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                        return;
                    send_zero();
                    // The shown tare and tWeight are reset together, so the label and the stored
                    // tare stay equal.
                    lblTaraW.Text = "0.000";
                    tWeight = 0;
                }
                else
                {
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                        return;
                    if (sHelper == null)
                        return;
                    if (sHelper == null)
                        return;
                    if (sHelper.m_Client == null)
                        return;
                    if (!sHelper.m_Client.IsConnected)
                        return;
                    if (sHelper.m_Client.Terminal == null)
                        return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null)
                        return;
                    // The labels are reset right after ClearScale, and this code reads no result
                    // from that call.
                    this.sHelper.ClearScale();
                    lblTaraW.Text = "0.000";
                    tWeight = 0;
                }
            }
            catch (Exception ex)
            {
                // Errors give a message and a debug log rather than propagating to the F2 key
                // handler.
                MessageUtil.ShowMessageBox("清皮失败，请稍后再试！", "提示信息");
                logger.Debug("btnClearTare异常：" + ex.Message);
            }


        }

        #region 清零事件
        /// <summary>
        /// 清零事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UpdateDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike clear tare, zeroing checks neither the scale type nor the fixed-tare
                // button text. It always goes through sHelper and resets tWeight and the shown
                // tare.
                if (sHelper == null)
                    return;
                if (sHelper == null)
                    return;
                if (sHelper.m_Client == null)
                    return;
                if (!sHelper.m_Client.IsConnected)
                    return;
                if (sHelper.m_Client.Terminal == null)
                    return;
                if (sHelper.m_Client.Terminal.CurrentScale == null)
                    return;
                // ZeroScale runs only once every link of the connection chain has been checked.
                this.sHelper.ZeroScale();
                tWeight = 0;
                lblTaraW.Text = "0.000";
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("清零失败，请稍后再试！", "提示信息");
                logger.Debug("清零异常：" + ex.Message);
            }
        }
        #endregion 清零事件

        #region 固定去皮
        /// <summary>
        /// 固定去皮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            try
            {
                bool flag = false;
                if (AttratiItem.scaleType == "SG")
                {
                    // 固定去皮 on the button means fixed tare is off, so this branch turns it on; the
                    // else branch turns it off.
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        //判断配送清单是否录入商品，如果已经录入则不允许退出切回皮重称量
                        if (gvData.RowCount > 0)
                        {
                            // For SG, only delivery rows without a box id block fixed tare, with a
                            // null id counted as 0. Rows already assigned to a box do not block
                            // it.
                            int dimCt = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (dimCt > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                return;
                            }
                        }
                        if (commandItems != null && commandItems.Count() > 0)
                        {
                            var ct = commandItems.Count(p => p.SIGN == false);
                            if (ct <= 0)
                            {
                                // With every order line done, the product panel is hidden and a
                                // hint is shown, but the switch still continues.
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK_CANCEL);
                            }
                        }

                        // BoxWeight.tare_weight is filled once from the login's WEIGHT and then
                        // reused on later presses. A WEIGHT that is null, 0 or negative stops the
                        // switch with a request to have it set.
                        if (BoxWeight.tare_weight == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = UserLoginModel.WEIGHT.GetValueOrDefault();

                            panelProduct.Visible = true;
                            deliveryData();
                            // On SG no tare command is sent on this path. The fixed weight is only
                            // shown in lblTaraW, and tWeight is left unchanged.
                            lblTaraW.Text = BoxWeight.tare_weight.ToString();
                            lblChangeBoxMessage.Text = "";

                            btnFixedTare.Text = "取消固定去皮";
                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;
                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                            btnStartDelivery.Text = "停止自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.Red;
                            btnStartDelivery.Appearance.BorderColor = Color.Red;

                        }
                        else
                        {
                            // With a fixed weight already stored, SG sends the same tare command
                            // as F1 and refreshes the delivery data. The button text and mode
                            // labels are not changed on this path.
                            send_tare("0.1");

                            deliveryData();
                        }
                    }
                    else
                    {
                        // Leaving fixed-tare mode on SG zeroes the scale and returns tWeight, the
                        // labels, the start button and the customer screen to the non-fixed state.
                        send_zero();

                        tWeight = 0;
                        panelProduct.Visible = false;
                        tWeight = 0;
                        lblTaraW.Text = "0.000";
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                        btnStartDelivery.Text = "开始自动配送";
                        // Light green (128, 255, 128) marks the start button as idle, and red
                        // marks auto delivery as running.
                        btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);


                        if (onLineSubCustomerScreen != null)
                        {
                            // The customer screen, when it is open, is passed null for its product
                            // panel.
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                        }
                    }
                }
                else
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        if (sHelper == null)
                            return;
                        if (sHelper.m_Client == null)
                            return;
                        if (!sHelper.m_Client.IsConnected)
                            return;
                        if (sHelper.m_Client.Terminal == null)
                            return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null)
                            return;
                        // Non-SG refuses fixed tare once the scale already weighs net. It also
                        // refuses on any delivery row at all, a wider test than the SG box-id
                        // check.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing)
                        {
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息");
                            return;
                        }
                        //判断配送清单是否录入商品，如果已经录入则不允许退出切回皮重称量
                        if (gvData.RowCount > 0)
                        {
                            MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                            return;
                        }
                        if (commandItems != null && commandItems.Count() > 0)
                        {
                            var ct = commandItems.Count(p => p.SIGN == false);
                            if (ct <= 0)
                            {
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK_CANCEL);
                            }
                        }

                        if (BoxWeight.tare_weight == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = UserLoginModel.WEIGHT.GetValueOrDefault();

                            if (sHelper == null)
                                return;
                            if (sHelper.m_Client == null)
                                return;
                            if (!sHelper.m_Client.IsConnected)
                                return;
                            if (sHelper.m_Client.Terminal == null)
                                return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null)
                                return;
                            // The fixed weight is sent with false as the second argument, where
                            // the tare button passes true. If the scale refuses it, the press ends
                            // with nothing else changed.
                            flag = this.sHelper.TareScale((double)(double)BoxWeight.tare_weight, false);
                            if (!flag)
                                return;
                            deliveryData();
                        }
                        else
                        {
                            if (sHelper == null)
                                return;
                            if (sHelper.m_Client == null)
                                return;
                            if (!sHelper.m_Client.IsConnected)
                                return;
                            if (sHelper.m_Client.Terminal == null)
                                return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null)
                                return;
                            flag = this.sHelper.TareScale((double)(double)BoxWeight.tare_weight, false);
                            if (!flag)
                                return;
                            deliveryData();
                        }

                        // The switch is confirmed by asking the scale for its mode again. Only
                        // when it now reports net weighing do the labels change and tWeight take
                        // the fixed weight, so a stored 0.5 gives tWeight 0.5.
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing)
                        {
                            panelProduct.Visible = true;
                            deliveryData();
                            tWeight = BoxWeight.tare_weight;
                            lblChangeBoxMessage.Text = "";

                            btnFixedTare.Text = "取消固定去皮";
                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;
                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                            btnStartDelivery.Text = "停止自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.Red;
                            btnStartDelivery.Appearance.BorderColor = Color.Red;
                        }

                    }
                    else
                    {
                        if (sHelper == null)
                            return;
                        if (sHelper.m_Client == null)
                            return;
                        if (!sHelper.m_Client.IsConnected)
                            return;
                        if (sHelper.m_Client.Terminal == null)
                            return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null)
                            return;

                        // Turning fixed tare off clears the scale and zeroes tWeight first. The
                        // labels return to the non-fixed state only if the scale then reports
                        // gross weighing; otherwise the button keeps reading 取消固定去皮.
                        sHelper.ClearScale();
                        tWeight = 0;

                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                        {
                            panelProduct.Visible = false;
                            tWeight = 0;
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);

       
                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ShowPorductPanl(null);
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs and rethrows, so the exception reaches
                // the caller, including the form's KeyDown handler for F3, which has no catch.
                logger.Debug("固定去皮异常：" + ex.Message);
                throw;
            }

        }
        #endregion 固定去皮



        #region 单店完成事件
        /// <summary>
        /// 单店完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnComplete_Click(object sender, EventArgs e)
        {

            try
            {
                //断后关闭PTL
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    //无条件断开PTL
                    MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                }
                // With order lines loaded, completion needs at least one delivery row and no line
                // still marked SIGN false. An empty grid returns without a message.
                if (commandItems != null && commandItems.Count() > 0)
                {
                    if (gvData.RowCount <= 0)
                        return;
                    if (commandItems != null && commandItems.Count() > 0)
                    {
                        var ct = commandItems.Count(p => p.SIGN == false);
                        if (ct > 0)
                        {
                            MessageUtil.ShowMessageBox("还有要货商品未配送完毕,不能完成!", "提示信息");
                            return;
                        }
                    }

                    // Unless the login's IS_WEIGHT is exactly "N", the last delivery row must not
                    // carry the current maxBox id. For example, a last row in box 3 with maxBox 3
                    // stops completion with the whole-box weighing message.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (dimList.LastOrDefault().BOX_ID == maxBox)
                        {
                            MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息");
                            return;
                        }
                    }

                    if (sdcModel == null)
                    {
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息");
                        return;
                    }
                }
                else
                {
                    // Without order lines, the only check is that the store's DOC_ID is not an
                    // empty string.
                    if (sdcModel.DOC_ID == "")
                    {
                        return;
                    }
                }
                // The button is disabled for the request and enabled again on success, on a
                // refused reply and in the catch.
                btnComplete.Enabled = false;
                StringBuilder sb = new StringBuilder();
                // The body is assembled by hand as a JSON object holding docId, scaleId, scaleType
                // (taken from PSsingleChoose) and loginName (the login's PARTY_ID), each written
                // as a string.
                sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\",\"scaleType\":\"" + PSsingleChoose + "\",\"loginName\":\"" + PosCommons.Model.UserModel.UserLoginModel.PARTY_ID + "\"}");
                string url = urlNet.ToString() + "api/system/factory/delivery/updateDoc";
                string results = RestClient.postHttp(url, sb.ToString());
                JObject obj = (JObject)JsonConvert.DeserializeObject(results);
                // msg is read before the code is checked, so a reply without a msg key goes to the
                // catch even when its code is "0".
                string msg = obj["msg"].ToString();
                // A code of "0" means the server accepted the completion. Any other code shows the
                // server's msg and keeps the order on screen.
                if ("0".Equals(obj["code"].ToString()))
                {
                    btnComplete.Enabled = true;
                    // maxBox starts again at 1 for the next store.
                    maxBox = 1;
                    if (obj.Property("data") != null)
                    {
                        JObject job = JsonConvert.DeserializeObject<JObject>(obj["data"].ToString());
                        if (job != null && job.Count > 0)
                        {
                            // printOrderData refills headers, items and boxItems from this reply.
                            // Printing runs only when both a header and item lines came back, so a
                            // reply without items, or one that failed to parse, prints nothing.
                            printOrderData(obj);
                            if (headers.Count > 0 && items.Count > 0)
                            {
                                object res = null;
                                // The three lists go to OnLinePrintDeliveryTemplate in the print
                                // DLL. A null result shows nothing; only an explicit false shows
                                // the failure message.
                                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items,boxItems }, out res);
                                if (res != null)
                                {
                                    if (!(bool)res)
                                    {
                                        MessageUtil.ShowMessageBox("打印失败.", MsgBoxType.MSG_BOX_TYPE_OK_ONLY);
                                    }
                                }
                            }
                        }
                    }
                    // The order state is cleared after a successful reply, whether or not a print
                    // happened.
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    gcData.DataSource = null;

                    lblStoreName.Text = "";
                    postingDate.Text = "";

                    clearData();
                    dmodel = null;
                    tWeight = 0;

                    autoData();

                    lblChangeBoxMessage.Text = "";

                    lblBoxDeviationMessage.Text = "";


                    // The open customer screen is rebound to the emptied delivery list and the
                    // current plan list.
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                    }
                    if (!btnStartDelivery.Text.Equals("开始自动配送"))
                    {
                        btnStartDelivery.Text = "开始自动配送";
                        btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                    }
                    //断后关闭PTL
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        // The PTL controller, disconnected unconditionally at the start of the
                        // press, is disconnected again here, and isNotOpen is set to true.
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                   
                }
                else
                {
                    btnComplete.Enabled = true;
                    // The server's msg is shown as it was received.
                    MessageDialog.show("提示信息", MessageDialog.MessageDialogStyle.MSG_BOX_TYPE_OK_CANCEL, msg);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a reply that is not a JSON object or has no code,
                // re-enables the button and shows a generic failure message.
                btnComplete.Enabled = true;
                MessageUtil.ShowMessageBox("单店完成失败，请稍后再试！", "提示信息");
                logger.Debug("单店完成异常：" + ex.Message);
            }
        }
        #endregion 单店完成事件
    }
}
