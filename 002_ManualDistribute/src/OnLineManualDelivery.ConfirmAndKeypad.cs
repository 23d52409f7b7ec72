/*
 * Handles the delivery screen's confirm, cancel and shortage buttons, its on-screen number keypad
 * and the scale listener that feeds them weights. weight() subscribes to scale readings, fills the
 * weight labels and sets the red stable light that the confirm path checks. Confirm and shortage
 * each add a DeliveryItemDtlModel row to the shared dimList, then rebind the grid and update the
 * customer screen. When a controller IP is configured, they also start SendNext on a new thread
 * with the next planned product. clearData resets the inputs and sets pm to null, so each new row
 * needs a product to be selected again.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.APIServiceReference;
using IND880.Advance.APIClient.Events;
using NLog;
using Newtonsoft.Json;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using MES.WMS.Common;
using DevExpress.XtraGrid.Views.Base;
using System.Drawing.Printing;
using DevExpress.XtraGrid.Columns;
using PosCommons.CustomerScreen;

namespace ManualDistribute
{
    /// <summary>
    /// OnLineManualDelivery
    /// </summary>
    public partial class OnLineManualDelivery : BaseForm
    {
        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The Convert calls below throw on empty or non-numeric text. Those errors land in the
            // catch at the end, which shows and logs the message instead of rejecting the input
            // quietly.
            try
            {
                // This test reduces to "IS_WEIGHT is not N", so a null or empty setting also
                // counts as weighing. Only an explicit "N" takes the keyed-quantity path further
                // down.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && !UserLoginModel.IS_WEIGHT.Equals("N")))
                {
                    // Scale type "SG" reads the weight from labels filled by weight(). Any other
                    // type reads the terminal inside sHelper directly.
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        // 验证称重
                        if (clblStable.bColor != Color.Red || (Convert.ToDecimal(lblProductWeight.Text.Trim())) <= 0)
                        {
                            // The stable light is set to red only by a stable reading in weight().
                            // The entry is refused unless that light is red and the label weight
                            // is above zero.
                            MessageDialog.showDialog("提示消息", MessageDialog.MessageDialogStyle.ActiveDesktop, "重量必须大于零且必须处于稳定状态");
                            return;
                        }
                        // pm is null once clearData has run after the previous entry. In that case
                        // no row is added, but the plan display below still refreshes.
                        if (pm != null)
                        {
                            // The unit is required because it decides whether the quantity comes
                            // from the scale or from the typed count.
                            if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                            {
                                MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.");
                                return;
                            }
                            DeliveryItemDtlModel deliveryItemModel = new DeliveryItemDtlModel();
                            // The list is created on first use and is shared with the shortage
                            // button and the grid binding.
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }

                            decimal resultNum = 0;
                            bool CKR = false;

                            // For WT_kg the quantity is the label weight. For other units the
                            // typed count goes through Convert.ToInt32, so fractional text such as
                            // "1.5" throws into the catch instead of parsing.
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                CKR = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out resultNum);
                            }
                            else
                            {
                                CKR = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out resultNum);
                            }

                            // A failed parse or a non-positive quantity returns with no message to
                            // the operator.
                            if (!CKR)
                            {
                                return;
                            }
                            if (resultNum <= 0)
                            {
                                return;
                            }
                            decimal dd = Convert.ToDecimal(txtDeliveryQuantity.Text);
                            // The bag/piece count must be above 0 and at most 9999. Non-numeric
                            // text has already thrown in Convert before this check runs.
                            if (dd <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                            {
                                MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！");
                                return;
                            }
                            decimal taraW = 0;
                            // Product tare is subtracted from the quantity. For example, label
                            // 2.500 with TARE 0.200 gives QUANTITY 2.300, RETURN_QUANTITY 0.200
                            // and WEIGHT 2.500. For a non-kg unit the tare comes off the typed
                            // count in the same way.
                            taraW = pm.TARE ?? 0;
                            resultNum = Convert.ToDecimal(resultNum) - taraW;
                            deliveryItemModel.RETURN_QUANTITY = Convert.ToDecimal(taraW);
                            deliveryItemModel.QUANTITY = resultNum;
                            deliveryItemModel.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                            deliveryItemModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                            deliveryItemModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                            deliveryItemModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                            deliveryItemModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                            deliveryItemModel.PRODUCT_ID = pm.PRODUCT_ID;
                            deliveryItemModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                            deliveryItemModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                            deliveryItemModel.YH_QUANTITY = 0;
                            deliveryItemModel.LINE_NO = 999;
                            // The creation time is stored as a formatted string, not a DateTime.
                            deliveryItemModel.CREATED_DATETIME = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            dimList.Add(deliveryItemModel);
                            // With the carry-box option checked, a tare command with the value
                            // "0.1" goes to the scale after the row is recorded.
                            if (cbCarryBox.Checked)
                            {
                                double weight = Convert.ToDouble(lblProductWeight.Text);
                                //重量带箱 控制显示屏往显示屏发送的指令（还有清零的过程）
                                send_tare("0.1");
                            }
                            // clearData runs before the grid rebind and sets pm to null. From here
                            // on, pm refers to no product.
                            clearData();
                            // The DataSource is reassigned and refreshed because a plain List
                            // raises no change notifications for the grid.
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            // Focusing RowCount - 1 selects the row just appended. That handle is
                            // passed to the customer screen below.
                            gvData.FocusedRowHandle = gvData.RowCount - 1;

                            // After each accepted row, deleteTemp and then saveDeliveryCommandItem
                            // are called, in that order.
                            deleteTemp();

                            saveDeliveryCommandItem();
                            if (onLineSubCustomerScreen != null)
                            {
                                // pm was set to null by clearData above, so the customer screen
                                // receives null here.
                                onLineSubCustomerScreen.ShowPorductPanl(pm);
                                onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                        //商品全部派货完成的状态的展示
                        if (gvData.RowCount > 0)
                        {
                            if (onLineSubCustomerScreen != null)
                            {
                                // Progress compares planned command items with rows entered. With
                                // 5 commands and 3 rows, PlanBindData gets 3 and SendNext gets
                                // item [3], the fourth product. With 5 rows it gets "". With 6
                                // rows the else branch passes index 4 and "".
                                if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                {
                                    if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                    {
                                        onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                        if (deliveryCommandItemModel.Count > gvData.RowCount)
                                        {
                                            if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                            {
                                                // SendNext runs on its own thread so the click
                                                // handler does not wait for it. It is started only
                                                // when a customer screen exists and controllerIp is
                                                // non-empty.
                                                Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                                mythRead.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                            }
                                        }
                                        else
                                        {
                                            if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                            {
                                                Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                                mythRead.Start("");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When there are more rows than planned commands, the plan
                                        // index is clamped to the last command and no next product
                                        // is sent.
                                        onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                        if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                        {
                                            Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                            mythRead.Start("");
                                        }
                                    }
                                }
                            }
                        }
                        // The carry-box option is disabled after any confirm that gets past the
                        // stability check, whether or not a row was added.
                        if (cbCarryBox.Enabled)
                        {
                            cbCarryBox.Enabled = false;
                        }
                        // If fixed tare was active, the button caption and tare labels are
                        // returned to their normal texts and colours.
                        if (this.btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            this.btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                        }
                    }
                    else //是OPLD的称的接口
                    {
                        // The checks short-circuit left to right, so each member is tested before
                        // it is dereferenced. Any missing piece or a hidden product panel returns
                        // silently.
                        if ((!panelProduct.Visible) || (sHelper == null) || (sHelper.m_Client == null) || (!sHelper.m_Client.IsConnected) || (sHelper.m_Client.Terminal == null) || (sHelper.m_Client.Terminal.CurrentScale == null)) return;
                        // An unstable reading on this scale type does nothing at all: no row, no
                        // message and no plan refresh.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            if (pm != null)
                            {
                                if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.");
                                    return;
                                }
                                DeliveryItemDtlModel deliveryItemModel = new DeliveryItemDtlModel();
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                decimal resultNum = 0;
                                bool CKR = false;

                                if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    CKR = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out resultNum);
                                }
                                else
                                {
                                    CKR = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out resultNum);
                                }
                                if (!CKR)
                                {
                                    return;
                                }
                                if (resultNum <= 0)
                                {
                                    return;
                                }
                                decimal dd = Convert.ToDecimal(txtDeliveryQuantity.Text);
                                if (dd <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！");
                                    return;
                                }
                                decimal taraW = 0;
                                taraW = pm.TARE ?? 0;
                                deliveryItemModel.RETURN_QUANTITY = Convert.ToDecimal(taraW);
                                // Here WEIGHT is the terminal's current net weight, while a WT_kg
                                // quantity still comes from the label that weight() fills.
                                deliveryItemModel.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                resultNum = Convert.ToDecimal(resultNum) - taraW;
                                deliveryItemModel.QUANTITY = resultNum;
                                deliveryItemModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                                deliveryItemModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                                deliveryItemModel.PRODUCT_ID = pm.PRODUCT_ID;
                                deliveryItemModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                                deliveryItemModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                                deliveryItemModel.PRODUCT_ID = pm.PRODUCT_ID;
                                deliveryItemModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                                deliveryItemModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                                deliveryItemModel.YH_QUANTITY = 0;
                                deliveryItemModel.LINE_NO = 999;
                                deliveryItemModel.CREATED_DATETIME = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                dimList.Add(deliveryItemModel);
                                if (cbCarryBox.Checked)
                                {
                                    //带箱
                                    double weightGross = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    // With the carry-box option checked, the current gross weight
                                    // is passed to TareScale2.
                                    sHelper.TareScale2(weightGross, true);
                                }
                                clearData();
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                deleteTemp();

                                saveDeliveryCommandItem();
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(pm);
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            //商品全部派货完成的状态的展示
                            if (gvData.RowCount > 0)
                            {
                                if (onLineSubCustomerScreen != null)
                                {
                                    if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                    {
                                        if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                        {
                                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                            if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                            {
                                                Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                                // This has the same effect as the nested branches in
                                                // the SG path: the next command's product if more
                                                // remain, otherwise "".
                                                mythRead.Start(deliveryCommandItemModel.Count > gvData.RowCount ? deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID : "");
                                            }
                                        }
                                        else
                                        {
                                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                            if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                            {
                                                Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                                mythRead.Start("");
                                            }
                                        }
                                    }
                                }
                            }
                            if (cbCarryBox.Enabled)
                            {
                                cbCarryBox.Enabled = false;
                            }
                            if (this.btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                this.btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                            }
                        }
                    }
                }
                else
                {
                    // Keyed path used when IS_WEIGHT is "N". There is no scale or stability check,
                    // and no tare is subtracted.
                    if (pm != null)
                    {
                        if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                        {
                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.");
                            return;
                        }
                        DeliveryItemDtlModel deliveryItemModel = new DeliveryItemDtlModel();
                        if (dimList == null)
                        {
                            dimList = new List<DeliveryItemDtlModel>();
                        }

                        decimal resultNum = 0;
                        bool CKR = false;

                        // Unlike the weighing paths, the typed text is parsed straight to decimal,
                        // so a fractional quantity is accepted.
                        CKR = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out resultNum);

                        if (!CKR)
                        {
                            return;
                        }
                        if (resultNum <= 0)
                        {
                            return;
                        }
                        decimal dd = Convert.ToDecimal(txtDeliveryQuantity.Text);
                        if (dd <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                        {
                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！");
                            return;
                        }
                        // WEIGHT is fixed at 0 and RETURN_QUANTITY is left unset. The carry-box
                        // and fixed-tare resets of the weighing paths are also skipped.
                        deliveryItemModel.QUANTITY = resultNum;
                        deliveryItemModel.WEIGHT = 0;
                        deliveryItemModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                        deliveryItemModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                        deliveryItemModel.PRODUCT_ID = pm.PRODUCT_ID;
                        deliveryItemModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                        deliveryItemModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                        deliveryItemModel.PRODUCT_ID = pm.PRODUCT_ID;
                        deliveryItemModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                        deliveryItemModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                        deliveryItemModel.YH_QUANTITY = 0;
                        deliveryItemModel.LINE_NO = 999;
                        deliveryItemModel.CREATED_DATETIME = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        dimList.Add(deliveryItemModel);
                        clearData();
                        gcData.DataSource = dimList;
                        gcData.RefreshDataSource();
                        gvData.FocusedRowHandle = gvData.RowCount - 1;
                        deleteTemp();

                        saveDeliveryCommandItem();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(pm);
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                    //商品全部派货完成的状态的展示
                    if (gvData.RowCount > 0)
                    {
                        if (onLineSubCustomerScreen != null)
                        {
                            if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                            {
                                if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                {
                                    onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                    if (deliveryCommandItemModel.Count > gvData.RowCount)
                                    {
                                        if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                        {
                                            Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                            mythRead.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                        }
                                    }
                                    else
                                    {
                                        if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                        {
                                            Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                            mythRead.Start("");
                                        }
                                    }
                                }
                                else
                                {
                                    onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                    if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                    {
                                        Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                        mythRead.Start("");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from the paths above, including Convert format errors, ends
                // here. A row already added to dimList before the failure stays in the list.
                MessageUtil.ShowMessageBox(ex.Message);
                logger.Error("ex.Message" + ex.Message);
            }
        } // end method

        /// <summary>
        /// 取消称重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {
            // clearData sets pm to null first, so ShowPorductPanl is called with null.
            clearData();
            if (onLineSubCustomerScreen != null)
            {
                onLineSubCustomerScreen.ShowPorductPanl(pm);
            }
        }

        /// <summary>
        /// 差缺
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            try
            {
                // A shortage needs a selected product. Without one, the grid and customer screen
                // are left untouched.
                if (pm == null)
                {
                    return;
                }

                if (pm != null)
                {
                    if (dimList == null)
                    {
                        dimList = new List<DeliveryItemDtlModel>();
                    }
                    // A shortage row has zero quantities, weight and tare, and carries only the
                    // product, prices, unit and the memo text.
                    DeliveryItemDtlModel deliveryItemModel = new DeliveryItemDtlModel()
                    {
                        PRODUCT_ID = pm.PRODUCT_ID,
                        PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0),
                        PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0),
                        QUANTITY = 0,
                        MINOR_QUANTITY = 0,
                        DELIVERY_QUANTITY = 0,
                        PRODUCT_NAME = pm.PRODUCT_NAME,
                        MEMO = "缺货",
                        LINE_NO = 999, YH_QUANTITY = 0, WEIGHT = 0, RETURN_QUANTITY = 0,
                        PRIMARY_UNIT = pm.PRIMARY_UNIT
                    };
                    dimList.Add(deliveryItemModel);
                    clearData();
                }
                if (cbCarryBox.Enabled)
                {
                    cbCarryBox.Enabled = false;
                }

                // Unlike confirm, this path does not call deleteTemp before
                // saveDeliveryCommandItem.
                gvData.RefreshData();
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;
                saveDeliveryCommandItem();

                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(pm);
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                    // 商品全部派货完成的状态的展示
                    if (deliveryCommandItemModel != null)
                    {
                        // There is no Count > 0 test here. An empty command list with one row
                        // reaches the else branch and passes index -1 to PlanBindData.
                        if (deliveryCommandItemModel.Count >= gvData.RowCount)
                        {
                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                            if (deliveryCommandItemModel.Count > gvData.RowCount)
                            {
                                if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                {
                                    Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                    mythRead.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                }
                            }
                            else
                            {
                                if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                                {
                                    Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                    mythRead.Start("");
                                }
                            }
                        }
                        else
                        {
                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                            if (AttrClass.controllerIp != null && AttrClass.controllerIp != "")
                            {
                                Thread mythRead = new Thread(new ParameterizedThreadStart(SendNext));
                                mythRead.Start("");
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageUtil.ShowMessageBox(err.Message);
            }
        }

        /// <summary>
        /// 数量的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quantity_Click(object sender, EventArgs e)
        {
            // texts selects the keypad's target field: 1 means the quantity box and 2 means the
            // delivery-count box.
            texts = 1;
        }

        /// <summary>
        /// 订单数量的点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            texts = 2;
        }

        /// <summary>
        /// 数字的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void number_Click(object sender, EventArgs e)
        {
            // Any value other than 1 sends the digit to the delivery-count box.
            if (texts == 1)
            {
                // Focus must come first because SendKeys delivers keystrokes to whichever control
                // has focus.
                this.txtQuantity.Focus();
                SimpleButton button = (SimpleButton)sender;
                SendKeys.Send(button.Text);
            }
            else
            {
                this.txtDeliveryQuantity.Focus();
                SimpleButton button = (SimpleButton)sender;
                SendKeys.Send(button.Text);
            }
        }

        /// <summary>
        /// 删除单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Backspace goes to whichever control currently has focus; unlike number_Click, it
            // does not refocus by texts.
            SendKeys.Send("{BACKSPACE}");
        }

        /// <summary>
        /// 清空单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                // Clearing the quantity empties it, while clearing the delivery count resets it to
                // "1" rather than empty.
                this.txtQuantity.Text = null;
            }
            else
            {
                this.txtDeliveryQuantity.Text = "1";
            }
        }

        /// <summary>
        /// 发送重量信息
        /// </summary>
        private void weight()
        {
            try
            {
                // Each call replaces sHelper with a new instance, and the non-SG confirm path
                // reads its terminal state.
                sHelper = new ScaleHelpers();
                sHelper.ScaleWeightReceivedEventHandler = (s, e) =>
                {
                    if (e.Data.WeightStable)
                    {
                        // Stable readings are rounded to three places, for example 1.23456 shows
                        // as "1.235", and zero shows as "0.000".
                        lblProductWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000");
                        lblCurrentWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000");
                        lblTaraW.Text = e.Data.TareWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.TareWeight.WeightValue, 3).ToString("#0.000");
                        // The red stable light is what the SG confirm path requires before it
                        // accepts a weight.
                        clblStable.bColor = Color.Red;
                        // A stable but zero net weight still shows the unstable-or-zero message.
                        lblMessage.Text = e.Data.NetWeight.WeightValue == 0 ? "重量不稳定或重量为0" : "";
                        if (pm != null)
                        {
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                // For kg products, the amount is label weight times delivery price
                                // rounded to two places. For example, 1.235 × 12.50 = 15.4375
                                // shows as "15.44". Other units multiply the typed count, which
                                // throws on fractional text.
                                lblAmount.Text = Math.Round((string.IsNullOrEmpty(lblProductWeight.Text) ? 0 : Convert.ToDecimal(lblProductWeight.Text)) * (pm.DELIVERY_PRICE ?? 0), 2).ToString("#0.00");
                            }
                            else
                            {
                                lblAmount.Text = Math.Round((string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)) * (pm.DELIVERY_PRICE ?? 0), 2).ToString("#0.00");
                            }
                        }
                    }
                    else
                    {
                        // An unstable reading zeroes both weight labels and turns the stable light
                        // white. The tare label keeps its last value.
                        lblMessage.Text = "重量不稳定或重量为0";
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                        clblStable.bColor = Color.White;
                    }

                    if (onLineSubCustomerScreen != null)
                    {
                        //显示净重毛重
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                        // The customer screen shows the weight as the quantity when the quantity
                        // box is hidden, and the typed count otherwise.
                        string num = (!txtQuantity.Visible) ? lblProductWeight.Text : txtQuantity.Text;
                        //显示商品数量
                        onLineSubCustomerScreen.ShowPorductQuantity(num);
                    }
                    // The tare light is red while the scale is in net-weighing mode.
                    if (e.Data.ScaleWeighingMode.Equals(enumScaleWeighingMode.NetWeighing))
                    {
                        clblTara.bColor = Color.Red;
                    }
                    else
                    {
                        clblTara.bColor = Color.White;
                    }
                };
                // Listen starts after the handler is attached. The surrounding try covers only
                // this setup, not exceptions raised later inside the handler.
                sHelper.Listen();
            }
            catch (Exception err)
            {
                LogHelpler.WriteLog("weight() error" + err.Message);
            }
        } // end method

        /// <summary>
        /// 清除数据
        /// </summary>
        private void clearData()
        {
            // Hides the product panel, resets the weight label and empties both inputs. Setting pm
            // to null means confirm adds no row and shortage returns early until a product is
            // chosen again.
            panelProduct.Visible = false;
            lblProductWeight.Text = "0.000";
            txtQuantity.Text = null;
            txtDeliveryQuantity.Text = null;
            pm = null;
        }

    }// end class
}// end namespace 
