/*
 * Code-behind for the scale side of the delivery form: turning the controls on or off as a group,
 * typing into the two quantity boxes from an on-screen keypad, recording out-of-stock lines, and
 * the tare, clear-tare and zero buttons. weight() subscribes to readings from ScaleHelpers. Each
 * reading redraws the weight labels and passes them to the customer screen. Which product is shown
 * comes from pModel, a manually chosen product, or else dcModel, the current plan line. The tare
 * and delivery buttons share these fields with weight(), along with sHelper, tWeight, commandItems
 * and the caption of btnFixedTare, which acts as the fixed-tare on/off flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PosCommons.Model.DistributeModel;
using PosCommons.CommonMethod;
using DevExpress.XtraEditors;
using PosCommons.Model.Temp;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using PosCommons.UI;
using System.Drawing.Printing;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.Events;
using IND880.Advance.APIClient.APIServiceReference;
using NLog;
using DevExpress.XtraPrinting;
using System.Diagnostics;

namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : System.Windows.Forms.Form
    {

        /// <summary>
        /// Disables every delivery, tare, paging and keypad button, the carry-box selector and the
        /// quantity box, so the operator cannot start a second action while one is running;
        /// btnClick re-enables exactly the same set.
        /// </summary>
        public void noBtnClick()
        {
            btnOrderInvalid.Enabled = false;
            btnReturn.Enabled = false;
            btn_UpdateDelivery.Enabled = false;
            btnChoiceProductDelete.Enabled = false;
            btnDeleteAllProduct.Enabled = false;
            btnTare.Enabled = false;
            btnClearTare.Enabled = false;
            btnWeight.Enabled = false;
            simpleButton1.Enabled = false;
            btnStartDelivery.Enabled = false;
            btnComplete.Enabled = false;
            cbCarryBox.Enabled = false;
            btnFixedTare.Enabled = false;
            btnPrint.Enabled = false;
            btn_point.Enabled = false;
            btn_00.Enabled = false;
            btn_0.Enabled = false;
            btn_1.Enabled = false;
            btn2.Enabled = false;
            btn_3.Enabled = false;
            btn_4.Enabled = false;
            btn_5.Enabled = false;
            btn_6.Enabled = false;
            btn_7.Enabled = false;
            btn_8.Enabled = false;
            btn_9.Enabled = false;
            btnClear.Enabled = false;
            btnBack.Enabled = false;
            btnConfirm.Enabled = false;
            btnPlanPUp.Enabled = false;
            btnPlanPDown.Enabled = false;
            btnAddProduct.Enabled = false;
            btnDeliveryPUP.Enabled = false;
            btnDeliveryPDown.Enabled = false;
            btnWeightShortage.Enabled = false;
            txtQuantity.Enabled = false;
        }

        /// <summary>
        /// Re-enables the same controls that noBtnClick disables. Any control added to one method
        /// must be added to the other, or it stays locked or unlocked after the pair runs.
        /// </summary>
        public void btnClick()
        {
            btnOrderInvalid.Enabled = true;
            btnReturn.Enabled = true;
            btn_UpdateDelivery.Enabled = true;
            btnChoiceProductDelete.Enabled = true;
            btnDeleteAllProduct.Enabled = true;
            btnTare.Enabled = true;
            btnClearTare.Enabled = true;
            btnWeight.Enabled = true;
            simpleButton1.Enabled = true;
            btnStartDelivery.Enabled = true;
            btnComplete.Enabled = true;
            cbCarryBox.Enabled = true;
            btnFixedTare.Enabled = true;
            btnPrint.Enabled = true;
            btn_point.Enabled = true;
            btn_00.Enabled = true;
            btn_0.Enabled = true;
            btn_1.Enabled = true;
            btn2.Enabled = true;
            btn_3.Enabled = true;
            btn_4.Enabled = true;
            btn_5.Enabled = true;
            btn_6.Enabled = true;
            btn_7.Enabled = true;
            btn_8.Enabled = true;
            btn_9.Enabled = true;
            btnClear.Enabled = true;
            btnBack.Enabled = true;
            btnConfirm.Enabled = true;
            btnPlanPUp.Enabled = true;
            btnPlanPDown.Enabled = true;
            btnAddProduct.Enabled = true;
            btnDeliveryPUP.Enabled = true;
            btnDeliveryPDown.Enabled = true;
            btnWeightShortage.Enabled = true;
            txtQuantity.Enabled = true;
        }

        /// <summary>
        /// Shuts down the scale link for whichever scale type is configured, then ends the whole
        /// process.
        /// </summary>
        private void AutoDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {
            // "SG" scales are read by a separate weight thread, which must be stopped. Other
            // scales go through sHelper, which holds a client connection that is released here.
            if (AttratiItem.scaleType == "SG")
            {
                killWeightThread();
            }
            else
            {
                if (sHelper != null)
                {
                    sHelper.ReleaseResourse();
                }
            }
            // Environment.Exit terminates the process with exit code 0 even if other forms or
            // threads are still running, so closing this form always quits the application.
            Environment.Exit(0);
        }

        /// <summary>
        /// 取消称重框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {
            // Only a manually chosen product (pModel) can be cancelled. It is checked first, so if
            // both models happen to be set, the cancel goes ahead. Cancelling resets both quantity
            // boxes to "0", hides the panel, and passes null to the customer screen to hide its
            // product panel too.
            if (panelProduct.Visible && pModel != null)
            {
                txtQuantity.Text = "0";
                txtDeliveryQuantity.Text = "0";
                panelProduct.Visible = false;
                pModel = null;
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(null);
                }
            }
            else if (panelProduct.Visible && dcModel != null)
            {
                // When only dcModel is set, the panel belongs to the automatic run over the plan,
                // so the operator gets a message (shown for 5) instead of a cancel.
                MessageUtil.ShowMessageBox("当前正在进行自动配送,不能取消!", "提示信息", MsgBoxType.OkOnly, 5);
            }
        }

        /// <summary>
        /// 缺货
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            try
            {
                // dimList holds the delivered lines bound to gcData; it is created lazily so the
                // first shortage can be added even before any line exists.
                if (dimList == null)
                {
                    dimList = new List<DeliveryItemDtlModel>();
                }
                // A manually added product becomes a stand-alone line. It has no link to a plan
                // document, and its LINE_NO is fixed at 999.
                if (pModel != null)
                {
                    // A line without a unit is refused with a message and nothing is recorded,
                    // because PRIMARY_UNIT is copied onto the delivered line.
                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.OkOnly, 5);
                        return;
                    }
                    // A shortage is recorded as a normal delivery line with QUANTITY,
                    // DELIVERY_QUANTITY, WEIGHT and YH_QUANTITY all zero and MEMO set to the
                    // out-of-stock text, so it shows in the list at zero value. Only
                    // MINOR_QUANTITY comes from the form's minquantity field.
                    DeliveryItemDtlModel dim = new DeliveryItemDtlModel
                    {
                        PRODUCT_ID = pModel.PRODUCT_ID,
                        PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE),
                        PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1),
                        QUANTITY = 0,
                        MINOR_QUANTITY = minquantity,
                        DELIVERY_QUANTITY = 0,
                        PRODUCT_NAME = pModel.PRODUCT_NAME,
                        PRIMARY_UNIT = pModel.PRIMARY_UNIT,
                        MEMO = "缺货",
                        YH_QUANTITY = 0,
                        WEIGHT = 0,
                        LINE_NO = 999,
                        CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        RETURN_QUANTITY = 0
                    };
                    dimList.Add(dim);
                    // clearData nulls pModel, so from here on the scale handler in weight() stops
                    // showing this product.
                    clearData();
                    if (onLineSubCustomerScreen != null)
                    {
                        // This first update of the customer screen uses the focused row from
                        // before the grid is rebound below; the screen is updated again with the
                        // new focus after saving.
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }
                    this.panelProduct.Visible = false;
                }
                else
                {
                    // For a plan line, the shortage keeps BASE_ENTRY (the plan's DOC_ID) and
                    // BASE_LINE_NO, which tie it back to the plan document. It uses the plan's
                    // SALE_UNIT as PRIMARY_UNIT.
                    if (dcModel != null)
                    {
                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                        {
                            PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.OkOnly, 5);
                            return;
                        }
                        DeliveryItemDtlModel dim = new DeliveryItemDtlModel
                        {
                            PRODUCT_ID = dcModel.PRODUCT_ID,
                            PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE),
                            PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1),
                            QUANTITY = 0,
                            MINOR_QUANTITY = minquantity,
                            DELIVERY_QUANTITY = 0,
                            PRODUCT_NAME = dcModel.PRODUCT_NAME,
                            PRIMARY_UNIT = dcModel.SALE_UNIT,

                            BASE_LINE_NO = dcModel.LINE_NO,
                            BASE_ENTRY = dcModel.DOC_ID,
                            LINE_NO = dcModel.LINE_NO,
                            MEMO = "缺货",
                            RETURN_QUANTITY = 0,

                            YH_QUANTITY = 0,
                            WEIGHT = 0,

                            CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                        };
                        dimList.Add(dim);
                        // Setting SIGN marks the plan line as handled. btnTare_Click counts
                        // entries in commandItems with SIGN unset as still pending. This must
                        // happen before clearData, which sets dcModel to null.
                        dcModel.SIGN = true;
                        clearData();
                    }
                    // deliveryData is called on this branch even when dcModel was null, so the
                    // automatic run moves on in either case.
                    deliveryData();
                }
                // Rebinding dimList and focusing the last row puts the new shortage line in view.
                // For example, with 5 lines RowCount is 5 and focus goes to handle 4.
                gvData.RefreshData();
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;
                // The temporary store is cleared and then rewritten from the current state. The
                // order matters: reversing it would leave the store without this shortage.
                deleteTemp();
                saveProduct();
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                }
                // Scrolls the plan grid once focus passes handle 8, so the focused row is the 8th
                // visible one. For example, focus 12 gives TopRowIndex 12 - 8 + 1 = 5, which shows
                // rows 5 to 12.
                if (gvDataPlan.RowCount > 0 && gvDataPlan.FocusedRowHandle >= 9)
                {
                    gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 8 + 1;
                }
            }
            catch (Exception ex)
            {
                // Any exception is caught, reported with a generic message and logged at Debug
                // level. dimList may already contain the new line when the failure happens.
                PosCommons.UI.MessageUtil.ShowMessageBox("缺货失败，请稍后再试！", "提示信息", 5);
                logger.Debug("缺货异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 【数量】输入框获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quantity_Click(object sender, EventArgs e)
        {
            // texts records which box the keypad types into: 1 means txtQuantity; any other value
            // is treated by number_Click and btnClear_Click as txtDeliveryQuantity.
            texts = 1;
        }

        /// <summary>
        /// 【配送数量】输入框获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            // Value 2 sends keypad input to txtDeliveryQuantity.
            texts = 2;
        }

        private void number_Click(object sender, EventArgs e)
        {
            // The target box is focused first, because SendKeys delivers keystrokes to whatever
            // control has focus. The button's caption is then typed as if from the keyboard, so
            // pressing a "7" button appends 7 at the caret.
            if (texts == 1)
            {
                txtQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton btn = (DevExpress.XtraEditors.SimpleButton)sender;
                // The sender is cast to SimpleButton, so this handler works only for DevExpress
                // buttons. A different sender type would throw InvalidCastException.
                SendKeys.Send(btn.Text);
            }
            else
            {
                txtDeliveryQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton btn = (DevExpress.XtraEditors.SimpleButton)sender;
                SendKeys.Send(btn.Text);
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Unlike number_Click, this does not refocus a box, so the backspace goes to whichever
            // control currently has keyboard focus.
            SendKeys.Send("{BACKSPACE}");
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing the quantity leaves it empty. Clearing the delivery quantity resets it to
            // "1", the same default that clearData uses.
            if (texts == 1)
            {
                txtQuantity.Text = string.Empty;
            }
            else
            {
                txtDeliveryQuantity.Text = "1";
            }
        }

        /// <summary>
        /// 获取称重信息
        /// </summary>
        private void weight()
        {
            try
            {
                // Each call creates a new ScaleHelpers and stores it in sHelper, which the tare,
                // clear-tare, zero and form-close handlers all use.
                sHelper = new ScaleHelpers();
                sHelper.ScaleWeightReceivedEventHandler += delegate(object s, ScaleWeightDataEventArgs e)
                {
                    // On every reading the panel is laid out again for the current product. A unit
                    // of "WT_kg" means the weight comes from the scale and is shown in
                    // lblProductWeight, unless PACK_TYPE is "1", in which case the quantity is
                    // typed into txtQuantity. Any other unit, including an empty one, also uses
                    // txtQuantity.
                    if (pModel != null)
                    {
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {//称重单位
                            if (pModel.PACK_TYPE == "1") //需求论斤称重商品手工输入配送数量
                            {
                                txtQuantity.Visible = true;
                                txtQuantity.Enabled = true;
                                lblProductWeight.Visible = false;
                                txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                            }
                        }
                        else
                        {//非称重单位
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            lblProductWeight.Visible = false;
                            txtDeliveryQuantity.Focus();
                        }
                    }
                    else
                    {
                        if (dcModel != null)
                        {
                            lblProductName.Text = dcModel.PRODUCT_NAME;
                            // Plan lines follow the same layout rules as manual products. The
                            // difference is that the unit comes from SALE_UNIT and
                            // txtDeliveryQuantity is not focused.
                            lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();

                            if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {//称重单位
                                if (dcModel.PACK_TYPE == "1")
                                {
                                    lblProductWeight.Visible = false;
                                    txtQuantity.Enabled = true;
                                    txtQuantity.Visible = true;
                                }
                                else
                                {
                                    lblProductWeight.Visible = true;
                                    txtQuantity.Visible = false;
                                }
                            }
                            else
                            {//非称重单位
                                lblProductWeight.Visible = false;
                                txtQuantity.Enabled = true;
                                txtQuantity.Visible = true;
                            }
                        }
                    }

                    // Only stable readings are shown, rounded to 3 decimals. For example, net
                    // 1.23456 shows as "1.235" and 0 as "0.000". A stable zero still shows the
                    // warning. An unstable reading zeroes both weight labels but leaves the last
                    // tare value on screen.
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


                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                    }

                    // The customer screen shows the typed quantity when txtQuantity is visible,
                    // and otherwise the scale weight, matching the layout chosen above.
                    string quantity = "";
                    if (txtQuantity.Visible)
                        quantity = txtQuantity.Text;
                    else
                        quantity = lblProductWeight.Text;
                    if (onLineSubCustomerScreen != null)
                        onLineSubCustomerScreen.ShowPorductQuantity(quantity);
                    // The tare lamp turns red while the scale is in net-weighing mode, meaning a
                    // tare is in effect, and white in gross mode.
                    if (e.Data.ScaleWeighingMode.Equals(IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing))
                    {
                        clblTara.bColor = Color.Red;
                    }
                    else
                    {
                        clblTara.bColor = Color.White;
                    }
                };
                // Listen starts delivering readings. The block after it sets the layout straight
                // away for non-weight units, so the panel is correct before the first reading
                // arrives.
                sHelper.Listen();

                if (pModel != null)
                {
                    // Unlike the handler, this requires a non-empty unit. For a manual product it
                    // also empties txtQuantity, ready for fresh input.
                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && !pModel.PRIMARY_UNIT.Equals("WT_kg"))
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
                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && !dcModel.SALE_UNIT.Equals("WT_kg"))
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
                // A failure to connect or listen is logged and reported to the operator. sHelper
                // has already been replaced by the new instance at this point.
                logger.Debug("weight异常：" + ex.Message);
                MessageUtil.ShowMessageBox("连接电子秤失败，无法读取重量，请检查设备连接！", "提示信息", 5);
            }
        }

        private void clearData()
        {
            // This resets the input boxes to their defaults and drops both models. Afterwards the
            // scale handler and btnWeightCancel see no current product.
            txtQuantity.Text = null;
            txtDeliveryQuantity.Text = "1";
            lblProductWeight.Text = "0.000";
            dcModel = null;
            pModel = null;
        }

        /// <summary>
        /// 齐皮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                // A store (sdcModel) must be chosen before taring, because a successful tare can
                // also start the automatic run over that store's plan.
                bool result = false;
                lblChangeBoxMessage.Text = "";
                if (sdcModel == null)
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请先选择门店", "提示信息", 5);
                    return;
                }
                if (AttratiItem.scaleType == "SG")
                {
                    // A caption of "取消固定去皮" (cancel fixed tare) means fixed tare is on. In that
                    // case, pressing tare switches it off by resetting the caption and labels to
                    // the normal "固定去皮" state. The warning about every plan line being done is
                    // only shown; the switch still happens.
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int count = commandItems.Count(p => !p.SIGN);
                            if (count <= 0)
                            {
                                PosCommons.UI.MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OkOnly, 5);
                            }
                        }
                        if (btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                        }
                        else
                        {
                            if (commandItems != null && commandItems.Count > 0)
                            {
                                int count = commandItems.Count(p => !p.SIGN);
                                if (count > 0)
                                {
                                    this.btnStartDelivery.Appearance.BackColor = System.Drawing.Color.Red;
                                    this.btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.Red;
                                    this.btnStartDelivery.Text = "停止自动配送";
                                    this.panelProduct.Visible = true;
                                    deliveryData();
                                    lblChangeBoxMessage.Text = "";
                                }
                            }
                        }
                    }
                    else
                    {
                        // When fixed tare is off, an "SG" scale gets a tare command with the value
                        // "0.1" through send_tare. On this path no automatic run is started.
                        send_tare("0.1");
                    }
                }
                else
                {
                    // If any part of the scale connection is missing or disconnected, the method
                    // returns silently, with no message and no change.
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        int count = commandItems.Count(p => !p.SIGN);
                        if (count <= 0)
                        {
                            PosCommons.UI.MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OkOnly, 5);
                        }
                    }
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        // To leave fixed tare while the scale is in net mode, the current gross
                        // weight is passed as the tare. That value is kept in tWeight, and the
                        // method returns without starting a run. If TareScale reports failure,
                        // nothing changes.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {
                            result = sHelper.TareScale(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            if (!result) return;
                            tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;

                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            return;
                        }
                    }

                    // An ordinary tare is only sent in gross mode, with value 0. tWeight then
                    // takes the net weight read back after the call. If the scale is already in
                    // net mode, this step is skipped and the existing tare is kept.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.GrossWeighing)
                    {
                        result = sHelper.TareScale(0, true);
                        if (!result) return;
                        tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                    }

                    // While plan lines with SIGN unset remain, a successful tare also starts the
                    // automatic run. The start button turns red and reads "停止自动配送" (stop automatic
                    // delivery), the product panel opens, and deliveryData loads the next line.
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
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("去皮失败，请稍后再试！", "提示信息", 5);
                logger.Debug("btnTare异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 清皮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearTare_Click(object sender, EventArgs e)
        {
            try
            {

                if (AttratiItem.scaleType == "SG")
                {
                    // Clearing the tare is only allowed while the caption reads "固定去皮", meaning
                    // fixed tare is off. Otherwise the method returns without doing anything. "SG"
                    // scales are cleared with send_zero.
                    if (!btnFixedTare.Text.Equals("固定去皮")) return;
                    send_zero();
                    lblTaraW.Text = "0.000";
                    tWeight = 0;

                }
                else
                {
                    // Other scales need a live connection with a current scale. If it is missing,
                    // the method returns silently. On success, ClearScale is called, then tWeight
                    // and the tare label are reset to 0.
                    if (!btnFixedTare.Text.Equals("固定去皮")) return;
                    if (sHelper == null) return;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                    sHelper.ClearScale();

                    lblTaraW.Text = "0.000";
                    tWeight = 0;
                }
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("清皮失败，请稍后再试！", "提示信息", 5);
                logger.Debug("btnClearTare异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 清零
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_UpdateDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                // Zeroing is not blocked by fixed tare and has no separate "SG" path. When sHelper
                // was never created, the method simply returns. After ZeroScale, tWeight and the
                // tare label are set back to 0.
                if (sHelper == null) return;
                if (sHelper == null) return;
                if (sHelper.m_Client == null) return;
                if (!sHelper.m_Client.IsConnected) return;
                if (sHelper.m_Client.Terminal == null) return;
                if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                sHelper.ZeroScale();
                tWeight = 0;
                lblTaraW.Text = "0.000";
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("清零失败，请稍后再试！", "提示信息", 5);
                logger.Debug("清零异常：" + ex.Message);
            }
        }

    }
}
