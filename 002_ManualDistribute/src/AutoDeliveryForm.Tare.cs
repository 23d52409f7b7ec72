/*
 * Drives the weighing scale for the delivery form. weight() attaches a ScaleHelpers listener whose
 * callback updates the product, weight and tare labels and the customer screen on each reading,
 * and the button handlers tare, clear tare, zero and toggle fixed tare. There are two scale paths.
 * When AttratiItem.scaleType is "SG", commands go through send_tare and send_zero; otherwise they
 * go through sHelper's IND880 client, which must be connected and have a current scale before any
 * command is sent. tWeight holds the tare the form last applied, and btnFixedTare's caption
 * ("固定去皮" off, "取消固定去皮" on) is the fixed-tare flag that the tare and clear handlers consult.
 * Turning tare or fixed tare on can also put btnStartDelivery into its running caption and call
 * deliveryData().
 */
using DevExpress.XtraEditors;
using IND880.Advance.APIClient.Events;
using ManualDistribute.BLL;
using ManualDistribute.DAL;
using PosCommons.CommonMethod;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        #region 称接口
        /// <summary>
        /// Creates a new ScaleHelpers, registers the reading callback and starts listening, then
        /// sets up the quantity inputs for the current product's unit. Exceptions are logged only.
        /// </summary>
        private void weight()
        {
            try
            {
                sHelper = new ScaleHelpers();
                sHelper.ScaleWeightReceivedEventHandler = delegate (object s, ScaleWeightDataEventArgs e)
                {
                    // pModel takes precedence over dcModel. The unit is read from PRIMARY_UNIT on
                    // pModel but from SALE_UNIT on dcModel.
                    if (pModel != null)
                    {
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        if (!String.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            // For a kilogram product, when both KGConver and psConver are "Y" and
                            // quantityStr is positive, a fixed read-only quantity replaces the
                            // live weight label and focus moves to the delivery quantity box.
                            // Otherwise the weight label is shown.
                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                            {
                                lblProductWeight.Visible = false;
                                txtQuantity.Visible = true;
                                txtQuantity.Enabled = false;
                                txtQuantity.Text = quantityStr.ToString();
                                txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        if (dcModel != null)
                        {
                            lblProductName.Text = dcModel.PRODUCT_NAME;
                            lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                            if (!String.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {
                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    lblProductWeight.Visible = false;
                                    txtQuantity.Visible = true;
                                    txtQuantity.Enabled = false;
                                    txtQuantity.Text = quantityStr.ToString();
                                    txtDeliveryQuantity.Focus();
                                }
                                else
                                {
                                    lblProductWeight.Visible = true;
                                    txtQuantity.Visible = false;
                                }
                            }
                        }
                    }
                    // Only a stable reading updates the net and tare labels. Values are rounded to
                    // three decimals, so 1.23456 becomes "1.235" and 0 becomes "0.000". A stable
                    // net of 0 still shows the unstable-or-zero message.
                    if (e.Data.WeightStable)
                    {
                        lblProductWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000");
                        lblCurrentWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000");
                        lblTaraW.Text = e.Data.TareWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.TareWeight.WeightValue, 3).ToString("#0.000");
                        clblStable.bColor = Color.Red;
                        if (e.Data.NetWeight.WeightValue == 0)
                        {
                            lblMessage.Text = "重量不稳定或重量为0";
                        }
                        else
                        {
                            lblMessage.Text = "";
                        }
                    }
                    else
                    {
                        lblMessage.Text = "重量不稳定或重量为0";
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                        clblStable.bColor = Color.White;
                    }
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            // The customer screen shows the weight label as the quantity unless
                            // the manual quantity box is visible, in which case it shows the box
                            // text.
                            String quantity = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                            customerScreen.ShowPorductQuantity(quantity);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            String quantity = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                            subCustomerScreen.ShowPorductQuantity(quantity);
                        }
                    }
                    // The tare indicator is red while the scale is in net weighing mode, meaning a
                    // tare is applied, and white otherwise.
                    if (e.Data.ScaleWeighingMode.Equals(IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing))
                    {
                        clblTara.bColor = Color.Red;
                    }
                    else
                    {
                        clblTara.bColor = Color.White;
                    }
                };
                sHelper.Listen();
                if (pModel != null)
                {
                    // A product with a non-kilogram unit needs a typed quantity, so the box is
                    // shown and enabled. Only the pModel path also clears its text. A null or
                    // empty unit leaves the controls as they are.
                    if (!String.IsNullOrEmpty(pModel.PRIMARY_UNIT) && !pModel.PRIMARY_UNIT.Equals("WT_kg"))
                    {
                        txtQuantity.Visible = true;
                        txtQuantity.Enabled = true;
                        txtQuantity.Text = "";
                        lblProductWeight.Visible = false;
                    }
                }
                else
                {
                    if (dcModel != null)
                    {
                        if (!String.IsNullOrEmpty(dcModel.SALE_UNIT) && !dcModel.SALE_UNIT.Equals("WT_kg"))
                        {
                            lblProductWeight.Visible = false;
                            txtQuantity.Enabled = true;
                            txtQuantity.Visible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                createLog(ex);
            }
        }
        #endregion
        /// <summary>
        /// Resets the entry fields and drops both product references, dcModel and pModel. Callers
        /// that still need dcModel must read it before calling this.
        /// </summary>
        private void clearData()
        {
            txtQuantity.Text = null;
            txtDeliveryQuantity.Text = "1";
            lblProductWeight.Text = "0.000";
            dcModel = null;
            pModel = null;
        }

        /// <summary>
        /// Tares the scale and, when unfinished lines remain, starts automatic delivery.
        /// </summary>
        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                bool flag = false;
                lblChangeBoxMessage.Text = "";
                if (sdcModel == null)
                {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息");
                    return;
                }
                // On the "SG" scale, when fixed tare is on, pressing tare only turns fixed tare
                // off and returns. When fixed tare is off, a tare command with the value "0.1" is
                // sent.
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int count = commandItems.Count(p => !p.SIGN);
                            if (count <= 0)
                            {
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OK);
                            }
                        }
                        if (btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            return;
                        }
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int count = commandItems.Count(p => !p.SIGN);
                            if (count > 0)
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
                    else
                    {
                        send_tare("0.1");
                    }
                }
                else
                {
                    // The IND880 path returns silently unless the helper, client connection,
                    // terminal and current scale all exist.
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        int count = commandItems.Count(p => !p.SIGN);
                        // The "order complete" warning does not stop the handler; taring still
                        // continues.
                        if (count <= 0)
                        {
                            MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OK);
                        }
                    }
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        // When fixed tare is on and the scale is in net mode, a tare at the
                        // current gross weight replaces the fixed tare. tWeight records that gross
                        // value, the caption is reset to fixed tare off, and the handler returns.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing)
                        {
                            flag = sHelper.TareScale(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            if (!flag) return;
                            tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            return;
                        }
                    }
                    // In gross mode a plain tare is applied. tWeight then takes the net weight the
                    // scale reports after taring. If the tare fails, the handler returns before
                    // delivery can start.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                    {
                        flag = sHelper.TareScale(0, true);
                        if (!flag) return;
                        tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                    }
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        int count = commandItems.Count(p => !p.SIGN);
                        if (count > 0)
                        {
                            btnStartDelivery.Appearance.BackColor = Color.Red;
                            btnStartDelivery.Appearance.BorderColor = Color.Red;
                            btnStartDelivery.Text = "停止自动配送";
                            panelProduct.Visible = true;
                            deliveryData();
                            lblChangeBoxMessage.Text = "";
                        }
                        // commandItems[0] is safe here because the enclosing check ensures the
                        // list is non-empty.
                        logger.Debug(String.Format("去皮按钮获取：当前订单：{0}当前产品名称：{1}，当前产品重量：{2}，当前产品数量：{3}，当前重量：{4}，皮重：{5}",
                            commandItems[0].DOC_ID, lblProductName.Text, lblProductWeight.Text, txtQuantity.Text, lblCurrentWeight.Text, lblTaraW.Text));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }
        /// <summary>
        /// Clears the tare, but only while fixed tare is off, so a fixed tare can only be removed
        /// through btnFixedTare. Sender and event args are not used, which lets
        /// btnOrderInvalid_Click call it with nulls.
        /// </summary>
        private void btnClearTare_Click(object sender, EventArgs e)
        {
            try
            {
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    if (!btnFixedTare.Text.Equals("固定去皮")) return;
                    send_zero();
                    lblTaraW.Text = "0.000";
                    tWeight = 0;
                }
                else
                {
                    if (!btnFixedTare.Text.Equals("固定去皮")) return;
                    if (sHelper == null) return;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    // After the scale clears, the tare label and tWeight are reset to match.
                    sHelper.ClearScale();
                    lblTaraW.Text = "0.000";
                    tWeight = 0;
                    logger.Debug(String.Format("清皮按钮获取：当前产品名称：{0}，当前产品重量：{1}，当前产品数量：{2}，当前重量：{3}，当前皮重：{4}",
                        lblProductName.Text, lblProductWeight.Text, txtQuantity.Text, lblCurrentWeight.Text, lblTaraW.Text));
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }
        /// <summary>
        /// Zeroes the connected IND880 scale through sHelper and resets tWeight and the tare label.
        /// It has no "SG" branch.
        /// </summary>
        private void btn_UpdateDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                if (sHelper == null) return;
                if (sHelper == null) return;
                if (sHelper.m_Client == null) return;
                if (!sHelper.m_Client.IsConnected) return;
                if (sHelper.m_Client.Terminal == null) return;
                if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                sHelper.ZeroScale();
                tWeight = 0;
                lblTaraW.Text = "0.000";
                logger.Debug(String.Format("清零按钮获取：当前产品名称：{0}，当前产品重量：{1}，当前重量：{2}，当前皮重：{3}",
                    lblProductName.Text, lblProductWeight.Text, lblCurrentWeight.Text, lblTaraW.Text));
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }

        /// <summary>
        /// Toggles fixed tare on or off, using btnFixedTare's caption to decide which way. Unlike
        /// the other handlers, it logs and then rethrows any exception.
        /// </summary>
        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            try
            {
                bool flag = false;
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        // Fixed tare is refused once any entry in dimList has no box, that is, a
                        // BOX_ID that is null or 0.
                        if (gvData.RowCount > 0)
                        {
                            int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (count > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                return;
                            }
                        }
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int count = commandItems.Count(p => !p.SIGN);
                            if (count <= 0)
                            {
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OK);
                            }
                        }
                        // A tare_weight of 0 means the fixed tare has not been loaded yet. It is
                        // fetched for the store with the key "FIXEC_TARE" and must be positive. It
                        // is then kept in BoxWeight.tare_weight so later clicks skip the lookup.
                        if (BoxWeight.tare_weight == 0)
                        {
                            TareWeightModel twModel = null;
                            ReturnBaseModel ret = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "FIXEC_TARE", ref twModel);
                            if (!ret.flag.Equals("S"))
                            {
                                MessageUtil.ShowMessageBox(ret.msg, "提示信息");
                                return;
                            }
                            if (twModel == null || twModel.WEIGHT == null || twModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = (decimal)twModel.WEIGHT;
                            panelProduct.Visible = true;
                            deliveryData();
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
                            send_tare(BoxWeight.tare_weight.ToString());
                            panelProduct.Visible = true;
                            deliveryData();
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
                    }
                    else
                    {
                        // Turning fixed tare off on the "SG" scale zeroes the scale, resets tare
                        // state and captions, and stops automatic delivery, including the customer
                        // screen's product panel.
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
                        btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.ShowPorductPanl(null);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ShowPorductPanl(null);
                            }
                        }
                    }
                }
                else
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        // Fixed tare is refused if the scale is already in net mode, because a
                        // normal tare is already applied.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing)
                        {
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息");
                            return;
                        }
                        if (gvData.RowCount > 0)
                        {
                            int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (count > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                return;
                            }
                        }
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int count = commandItems.Count(p => !p.SIGN);
                            if (count <= 0)
                            {
                                panelProduct.Visible = false;
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OK);
                            }
                        }
                        if (BoxWeight.tare_weight == 0)
                        {
                            TareWeightModel twModel = null;
                            ReturnBaseModel ret = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "FIXEC_TARE", ref twModel);
                            if (!ret.flag.Equals("S"))
                            {
                                MessageUtil.ShowMessageBox(ret.msg, "提示信息");
                                return;
                            }
                            if (twModel == null || twModel.WEIGHT == null || twModel.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = (decimal)twModel.WEIGHT;
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            // The fixed weight is applied through TareScale. If that returns
                            // false, the handler exits before any caption changes.
                            flag = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            if (!flag) return;
                            deliveryData();
                        }
                        else
                        {
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            flag = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            if (!flag) return;
                            deliveryData();
                        }

                        // The UI switches to fixed tare on and running delivery only when the
                        // scale now reports net mode. tWeight then becomes the fixed tare weight.
                        // If the scale is still in gross mode, the captions stay as they were.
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
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        // Turning fixed tare off clears the scale and tWeight. The captions and
                        // running state are reset only if the scale reports gross mode afterwards.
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
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ShowPorductPanl(null);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                createLog(ex);
                // The exception propagates to the WinForms event caller after logging, unlike the
                // other handlers, which swallow it.
                throw;
            }
        }
    }
}
