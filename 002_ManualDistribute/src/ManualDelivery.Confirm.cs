/*
 * Handles the confirm and clear-weight buttons of the delivery screen, turning the current product
 * pm and a weighed or typed amount into a DeliveryItemDtlModel row appended to dimList. There are
 * three paths. When IS_WEIGHT is empty or not "N" and scaleType is "SG", the weight comes from
 * lblProductWeight with a colour-based stability check. With weighing on and any other scaleType,
 * it comes from the sHelper scale client. When IS_WEIGHT is "N", the quantity is typed. After each
 * added row the grid is rebound, saveDeliveryCommandItem is called, and the customer display
 * chosen by subScreen is refreshed; the SG and typed paths may also start a SendNext thread with
 * the next planned product ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ManualDistribute.BLL;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using System.Threading;
using PosCommons.UI;
using NLog;
using PosCommons.Model;
using PosCommons.Model.Temp;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using DevExpress.XtraGrid.Columns;
using MES.WMS.Common;
using System.Net.Sockets;
using Newtonsoft.Json;
using PrintTemplate;

namespace ManualDistribute
{
    /// <summary>
    /// 配送管理
    /// </summary>
    public partial class ManualDelivery : BaseForm
    {
        /// <summary>
        /// 确定按钮
        /// 先初始化，判断，若为null，初始化，否则不初始化，将数据添加到dimList集合中，用完再清除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The whole handler is wrapped so that any conversion failure, such as non-numeric
            // text in txtDeliveryQuantity or txtQuantity, is shown to the user and logged rather
            // than escaping the click event.
            try
            {
                // Weighing is the default. Only an IS_WEIGHT of exactly "N" takes the
                // typed-quantity branch in the final else; null, empty or any other value means
                // weighing.
                if (String.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // "SG" reads the weight from the on-screen label and stability indicator. Any
                    // other scaleType goes through the sHelper scale client in the else branch.
                    if (AttratiItem.scaleType == "SG")
                    {
                        // Proceeds only when the stability indicator's colour is Red and the
                        // displayed weight is positive. Because of the short-circuit, the label is
                        // parsed only when the colour check passes, and a non-numeric label then
                        // throws into the catch.
                        if (clblStable.bColor != Color.Red || Convert.ToDecimal(lblProductWeight.Text.Trim()) <= 0)
                        {
                            MessageDialog.showDialog("提示消息", MessageDialog.MessageDialogStyle.OkCancel, "重量必须大于零且必须处于稳定状态");
                            return;
                        }

                        // With no product selected, no row is added, but the plan display and
                        // controller notification further down still run.
                        if (null != pm)
                        {

                            // PRIMARY_UNIT decides how the quantity is read, so a product without
                            // one is rejected before anything is added.
                            if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                            {
                                MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                                return;
                            }
                            DeliveryItemDtlModel dim = new DeliveryItemDtlModel();
                            // dimList is created on the first successful confirm and then keeps
                            // growing across confirmations; it is the grid's data source.
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }
                            decimal quantity = 0;
                            bool boolStatusWeight = false;
                            // "WT_kg" products use the label weight as the quantity. Other units
                            // take txtQuantity through Convert.ToInt32, so "3" gives 3, while
                            // "2.5" throws a FormatException that lands in the catch.
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                boolStatusWeight = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                            }
                            else
                            {
                                boolStatusWeight = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                            }

                            // A zero, negative or unparsable quantity returns silently, with no
                            // message and no row added.
                            if (!boolStatusWeight || quantity <= 0)
                            {

                                return;
                            }

                            decimal orderborrow;
                            orderborrow = Convert.ToDecimal(txtDeliveryQuantity.Text);
                            // Any value above 0 and not above 9999 passes. An empty or non-numeric
                            // txtDeliveryQuantity throws in Convert.ToDecimal and is reported
                            // through the catch.
                            if (orderborrow <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                            {
                                MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                                return;
                            }
                            // tare stays 0 unless GetDD returns "S" together with at least one
                            // entry.
                            decimal tare = 0;

                            List<ZdevDeliveryTare> returnGoodList = new List<ZdevDeliveryTare>();
                            // GetDD receives the gross quantity, the product, the store and
                            // psm.GEO_ID, and fills returnGoodList with tare entries.
                            ReturnBaseModel returnTask = DbBLL.GetDD(quantity, pm.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, psm.GEO_ID, ref returnGoodList);
                            if (returnTask.flag == "S")
                            {
                                if (returnGoodList != null && returnGoodList.Count > 0)
                                {
                                    // Every pass reads element 0, so the tare applied is the first
                                    // entry's TARE, with empty text counting as 0.
                                    for (int i = 0; i < returnGoodList.Count; i++)
                                    {

                                        if (String.IsNullOrEmpty(returnGoodList[0].TARE))
                                        {
                                            tare = 0;
                                        }
                                        else
                                        {
                                            tare = Convert.ToDecimal(returnGoodList[0].TARE.ToString());
                                        }

                                    }
                                }
                            }

                            // Example: a label weight of 5.20 with a TARE of "0.30" gives QUANTITY
                            // 4.90, RETURN_QUANTITY 0.30 and WEIGHT 5.20; WEIGHT is re-read from
                            // the label, so it stays gross.
                            quantity = Convert.ToDecimal(quantity) - tare;

                            dim.RETURN_QUANTITY=Convert.ToDecimal(tare);
                            dim.QUANTITY = quantity;
                 
                            dim.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                            dim.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                            dim.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                            // A missing delivery price becomes 0 through GetValueOrDefault instead
                            // of failing.
                            dim.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE.GetValueOrDefault());
                            dim.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1.GetValueOrDefault());
                            dim.PRODUCT_ID = pm.PRODUCT_ID;
                            dim.PRODUCT_NAME = pm.PRODUCT_NAME;
                            dim.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                            dimList.Add(dim);
                            // With the carry-box option checked, send_tare is called with a fixed
                            // argument once the row is added.
                            if (cbCarryBox.Checked)
                            {
                                double wwww = Convert.ToDouble(lblProductWeight.Text);
                                send_tare("0.1");

                            }
                            // After clearData, the list is reassigned and refreshed so the grid
                            // shows the appended row. Focus then moves to the last row, and that
                            // row handle is what the customer display receives.
                            clearData();
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            gvData.FocusedRowHandle = gvData.RowCount - 1;
                            // Called after every successful add, in all three paths.
                            saveDeliveryCommandItem();
                            // A subScreen of "1" selects customerScreen; any other value selects
                            // subCustomerScreen. Each display is skipped when it is null.
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ShowPorductPanl(pm);
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(pm);
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }
                        // Compares the plan lines in deliveryCommandItemModel with the grid row
                        // count to mark progress. Example: 5 plan lines and 2 rows give
                        // PlanBindData(…, 2), and SendNext gets the PRODUCT_ID at index 2. With 2
                        // lines and 2 rows, SendNext gets "". With 2 lines and 3 rows,
                        // PlanBindData gets index 1 and SendNext gets "".
                        if (subScreen == "1")
                        {
                            if (gvData.RowCount > 0)
                            {
                                if (customerScreen != null)
                                {
                                    if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                    {
                                        if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                        {

                                            customerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                            if (deliveryCommandItemModel.Count > gvData.RowCount)//获取是否最后一条商品信息
                                            {
                                                // SendNext runs on a new thread only when a
                                                // controller IP is configured, so the click handler
                                                // does not wait for it. Its argument is the product
                                                // ID of the first plan line not yet matched by a
                                                // grid row.
                                                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread thSendData;
                                                    thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                    thSendData.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                                }
                                            }
                                            else
                                            {
                                                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread thSendData;
                                                    thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                    // An empty argument is sent when every plan line is
                                                    // already matched by a grid row.
                                                    thSendData.Start("");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // More rows than plan lines clamps the display index
                                            // to the last plan line.
                                            customerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                            if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                            {
                                                Thread thSendData;
                                                thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                thSendData.Start("");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same plan and controller logic as above, aimed at subCustomerScreen.
                            if (gvData.RowCount > 0)
                            {
                                if (subCustomerScreen != null)
                                {
                                    if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                    {
                                        if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                        {

                                            subCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                            if (deliveryCommandItemModel.Count > gvData.RowCount)//获取是否最后一条商品信息
                                            {
                                                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread thSendData;
                                                    thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                    thSendData.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                                }
                                            }
                                            else
                                            {
                                                if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread thSendData;
                                                    thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                    thSendData.Start("");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            subCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                            if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                            {
                                                Thread thSendData;
                                                thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                                thSendData.Start("");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // After the confirm, the carry-box checkbox is disabled.
                        if (cbCarryBox.Enabled)
                        {
                            cbCarryBox.Enabled = false;
                        }
                        // The fixed-tare state is recognised only by the button caption. It is put
                        // back to normal captions and colours after each confirm, including one
                        // that added no row.
                        if (btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                        }
                    } else {
                        // Non-SG scale path: each guard returns silently when the product panel is
                        // hidden or the scale client, connection, terminal or current scale is
                        // missing.
                        if (!panelProduct.Visible) return;
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        // Nothing happens, not even a message, unless the scale reports a stable
                        // weight.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {

                            if (null != pm)
                            {
                                if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                                    return;
                                }
                                DeliveryItemDtlModel dim = new DeliveryItemDtlModel();
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                decimal quantity = 0;
                                bool boolStatusWeight = false;
                                if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    // When KGConver and psConver are both "Y" and quantityStr is
                                    // positive, a kg product takes a per-piece weight typed into
                                    // txtQuantity instead of the scale reading.
                                    if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                    {
                                        String quantityvalue;
                                        if (!String.IsNullOrEmpty(txtQuantity.Text))
                                        {
                                            quantity = Convert.ToDecimal(txtQuantity.Text);
                                            quantityvalue = quantity.ToString();
                                        }
                                        else
                                            quantityvalue = "0";

                                        // Parsing the decimal's own string keeps its value and
                                        // marks success. An empty box gives "0", which the check
                                        // below rejects.
                                        boolStatusWeight = decimal.TryParse(quantityvalue, out quantity);
                                    }
                                    else
                                    {
                                        boolStatusWeight = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out quantity);
                                    }
                                }
                                else
                                {
                                    // Non-kg units again go through Convert.ToInt32, so fractional
                                    // text throws into the catch.
                                    boolStatusWeight = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out quantity);
                                }

                                if (!boolStatusWeight || quantity <= 0)
                                {

                                    return;
                                }

                                decimal orderborrow;
                                orderborrow = Convert.ToDecimal(txtDeliveryQuantity.Text);
                                if (orderborrow <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                                    return;
                                }
                                decimal tare = 0;

                                // allweight is used only in per-piece mode, where it becomes the
                                // recorded WEIGHT.
                                decimal allweight = 0;

                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    // Per-piece mode gives total = per-piece weight × bag or piece
                                    // count, rounded to 3 decimals. Example: 0.25 × 12 = 3.000,
                                    // which becomes both WEIGHT and QUANTITY.
                                    quantity = Math.Round(Convert.ToDecimal(quantity * Convert.ToDecimal(txtDeliveryQuantity.Text)), 3);
                                    allweight = quantity;
                                }

                                List<ZdevDeliveryTare> returnGoodList = new List<ZdevDeliveryTare>();
                                // The tare lookup receives the computed total in per-piece mode
                                // and the scale-based quantity otherwise.
                                ReturnBaseModel returnTask = DbBLL.GetDD(quantity, pm.PRODUCT_ID, UserLoginModel.PRODUCT_STORE_ID, psm.GEO_ID, ref returnGoodList);
                                if (returnTask.flag == "S")
                                {
                                    if (returnGoodList != null && returnGoodList.Count > 0)
                                    {
                                        for (int i = 0; i < returnGoodList.Count; i++)
                                        {

                                            if (String.IsNullOrEmpty(returnGoodList[0].TARE))
                                            {
                                                tare = 0;
                                            }
                                            else
                                            {
                                                // This path rounds the tare to 3 decimals, unlike
                                                // the SG path.
                                                tare = Math.Round(Convert.ToDecimal(returnGoodList[0].TARE.ToString()), 3);
                                            }

                                        }
                                    }
                                }

                                dim.RETURN_QUANTITY = Convert.ToDecimal(tare);
                                // In per-piece mode the tare is only recorded in RETURN_QUANTITY
                                // and not subtracted. Otherwise WEIGHT is the scale's net weight
                                // and QUANTITY is the reading minus the tare; for example, 5.20 −
                                // 0.30 = 4.90.
                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    dim.WEIGHT = allweight;
                                    dim.QUANTITY = quantity;
                                }
                                else
                                {
                                    dim.WEIGHT = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                                    quantity = Convert.ToDecimal(quantity) - tare;
                                    dim.QUANTITY = quantity;
                                }

                                dim.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                                dim.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                                dim.PRODUCT_ID = pm.PRODUCT_ID;
                                dim.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE.GetValueOrDefault());
                                dim.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1.GetValueOrDefault());
                                dim.PRODUCT_ID = pm.PRODUCT_ID;
                                dim.PRODUCT_NAME = pm.PRODUCT_NAME;
                                dim.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                                dimList.Add(dim);
                                if (cbCarryBox.Checked)
                                {
                                    // With carry box checked, the scale is tared through
                                    // TareScale2 using the current gross weight.
                                    double wwww = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    sHelper.TareScale2(wwww, true);

                                }
                                // Same rebind, focus and save order as the SG path, so the
                                // customer display receives the new last-row handle.
                                clearData();
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                saveDeliveryCommandItem();
                                if (subScreen == "1")
                                {
                                    if (customerScreen != null)
                                    {
                                        customerScreen.ShowPorductPanl(pm);
                                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                                else
                                {
                                    if (subCustomerScreen != null)
                                    {
                                        subCustomerScreen.ShowPorductPanl(pm);
                                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                            }
                            // This path updates the plan display by the same index rules but
                            // starts no SendNext thread.
                            if (subScreen == "1")
                            {
                                if (gvData.RowCount > 0)
                                {
                                    if (customerScreen != null)
                                    {
                                        if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                        {
                                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                            {

                                                customerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);

                                            }
                                            else
                                            {
                                                customerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);

                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (gvData.RowCount > 0)
                                {
                                    if (subCustomerScreen != null)
                                    {
                                        if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                        {
                                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                            {

                                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);

                                            }
                                            else
                                            {
                                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);

                                            }
                                        }
                                    }
                                }

                            }
                            // Disabling the carry box and resetting the fixed-tare captions
                            // matches the SG path.
                            if (cbCarryBox.Enabled)
                            {
                                cbCarryBox.Enabled = false;
                            }
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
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
                    // The IS_WEIGHT "N" path does no scale or stability check and no tare lookup.
                    if (null != pm)
                    {
                        if (string.IsNullOrEmpty(pm.PRIMARY_UNIT))
                        {
                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                            return;
                        }
                        DeliveryItemDtlModel dim = new DeliveryItemDtlModel();
                        if (dimList == null)
                        {
                            dimList = new List<DeliveryItemDtlModel>();
                        }
                        decimal quantity = 0;
                        bool boolStatusWeight = false;
                        // Unlike the weighing paths, the typed quantity is parsed as a decimal for
                        // every unit, so "2.5" is accepted as 2.5.
                        boolStatusWeight = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out quantity);


                        if (!boolStatusWeight || quantity <= 0)
                        {

                            return;
                        }

                        decimal orderborrow;
                        orderborrow = Convert.ToDecimal(txtDeliveryQuantity.Text);
                        if (orderborrow <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                        {
                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                            return;
                        }
                        dim.QUANTITY = quantity;

                        // orderborrow is reused to hold 0, so rows added without weighing record
                        // WEIGHT 0.
                        orderborrow = Convert.ToDecimal(0);
                        dim.WEIGHT = orderborrow;
                        dim.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                        dim.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                        dim.PRODUCT_ID = pm.PRODUCT_ID;
                        dim.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE.GetValueOrDefault());
                        dim.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1.GetValueOrDefault());
                        dim.PRODUCT_ID = pm.PRODUCT_ID;
                        dim.PRODUCT_NAME = pm.PRODUCT_NAME;
                        dim.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                        dimList.Add(dim);
                        clearData();
                        gcData.DataSource = dimList;
                        gcData.RefreshDataSource();
                        gvData.FocusedRowHandle = gvData.RowCount - 1;
                        saveDeliveryCommandItem();
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.ShowPorductPanl(pm);
                                customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ShowPorductPanl(pm);
                                subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                    }
                    // Same plan-progress logic. The next PRODUCT_ID, or "" when no plan line is
                    // left, is chosen by one conditional expression.
                    if (subScreen == "1")
                    {
                        if (gvData.RowCount > 0)
                        {
                            if (customerScreen != null)
                            {
                                if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                {
                                    if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                    {

                                        customerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                        if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread thSendData;
                                            thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                            // Example: 4 plan lines and 4 grid rows give "", and 4
                                            // lines with 3 rows give the PRODUCT_ID at index 3.
                                            thSendData.Start(deliveryCommandItemModel.Count > gvData.RowCount ? deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID : "");
                                        }
                                    }
                                    else
                                    {
                                        customerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                        if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread thSendData;
                                            thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                            thSendData.Start("");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Mirror of the branch above for subCustomerScreen.
                        if (gvData.RowCount > 0)
                        {
                            if (subCustomerScreen != null)
                            {
                                if (deliveryCommandItemModel != null && deliveryCommandItemModel.Count > 0)
                                {
                                    if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                    {

                                        subCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                        if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread thSendData;
                                            thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                            thSendData.Start(deliveryCommandItemModel.Count > gvData.RowCount ? deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID : "");
                                        }
                                    }
                                    else
                                    {
                                        subCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                        if (!String.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread thSendData;
                                            thSendData = new Thread(new ParameterizedThreadStart(SendNext));
                                            thSendData.Start("");
                                        }
                                    }
                                }
                            }
                        }

                    }
                }



            }
            catch (Exception ex)
            {
                // The message is shown first and then logged through the class logger; dimList
                // keeps any row appended before the exception.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", PosCommons.UI.MsgBoxType.MsgError);
                logger.Error("ex.Message" + ex.Message);
            }

        }
        /// <summary>
        /// 重量清除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {

            // Clear-weight only calls clearData and re-shows the current product on the display
            // chosen by subScreen; dimList and the grid are left unchanged.
            clearData();
            if (subScreen == "1")
            {
                if (customerScreen != null)
                {
                    customerScreen.ShowPorductPanl(pm);
                }
            }
            else
            {
                if (subCustomerScreen != null)
                {
                    subCustomerScreen.ShowPorductPanl(pm);
                }
            }
        }
    }
}
