/*
 * Records delivered product lines for a manual delivery form, one line per click. Confirm reads
 * the selected product pm and takes its amount from one of three sources, chosen by the login's
 * weighing flag and the scale type. It subtracts a tare for kilogram products and appends a
 * DeliveryItemDtlModel to the shared dimList. Each added row is bound to the grid, persisted
 * through deleteTemp and saveDeliveryCommandItem, and shown on the customer screen. The planned
 * list deliveryCommandItemModel is then advanced and, when a controller address is set, SendNext
 * runs on a new thread. Shortage adds a zero row instead, Cancel only clears the inputs, and two
 * click handlers store in texts which input field was touched last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using DevExpress.XtraGrid.Views.Grid;
using System.Threading;
using NLog;
using PosCommons.CustomerScreen;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        /// <summary>
        /// Builds one delivery row in one of three ways: from an "SG" scale whose reading is shown
        /// in lblProductWeight, from the scale client held in sHelper, or from the typed quantity
        /// alone when the login's IS_WEIGHT is "N". Failed conversions of the text boxes throw, and
        /// the catch at the end shows the error, so invalid text aborts the click.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // A null or empty IS_WEIGHT counts as weighing; only the exact value "N" selects
                // the typed-quantity branch further down.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType == "SG")
                    {
                        // The row is accepted only when the stability indicator is red and the
                        // displayed weight is above zero; non-numeric label text throws here and
                        // ends in the catch.
                        if (clblStable.bColor != Color.Red || Convert.ToDecimal(lblProductWeight.Text.Trim()) <= 0)
                        {
                            TipsDialog.show("提示信息", "重量必须大于零且必须处于稳定状态");
                            // Sets the dialog's countdown value and starts its timer after it is
                            // shown.
                            TipsDialog.second = 5;
                            TipsDialog.dialog.timer1.Enabled = true;
                            return;
                        }
                        // With no product selected no row is added, but the plan update below
                        // still runs whenever the grid already has rows.
                        if (!(pm == null))
                        {
                            // Later steps branch on the primary unit, so a product without one is
                            // rejected before a row is built.
                            if (String.IsNullOrEmpty(pm.PRIMARY_UNIT))
                            {
                                MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息");
                                return;
                            }
                            DeliveryItemDtlModel selectModel = new DeliveryItemDtlModel();
                            // dimList is created on the first confirmed row and reused for every
                            // later one; it is also the grid's data source.
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }
                            decimal weight = 0;
                            bool flag = false;
                            // Kilogram products take the displayed scale weight. Any other unit
                            // takes the typed count through Convert.ToInt32, so "3" yields 3 while
                            // "2.5" or empty-looking text throws FormatException.
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                flag = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out weight);
                            }
                            else
                            {
                                flag = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out weight);
                            }
                            // A failed parse or a zero or negative amount ends the click silently,
                            // with no message.
                            if (!flag || weight <= 0)
                            {
                                return;
                            }
                            // The bag or piece count must lie in (0, 9999]; empty text makes
                            // Convert.ToDecimal throw and reaches the catch.
                            if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                            {
                                MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息");
                                return;
                            }
                            decimal tare = 0;
                            // Only kilogram products carry a tare here: the product's TARE, or 0
                            // when it is null. Example: a displayed 5.20 with TARE 0.20 gives
                            // QUANTITY 5.00, RETURN_QUANTITY 0.20 and WEIGHT 5.20.
                            tare = pm.PRIMARY_UNIT.Equals("WT_kg") ? (pm.TARE ?? 0) : 0;
                            weight = Convert.ToDecimal(weight) - tare;
                            selectModel.RETURN_QUANTITY = Convert.ToDecimal(tare);
                            selectModel.QUANTITY = weight;
                            // WEIGHT is read again from the label, so it keeps the reading before
                            // tare. For counted products QUANTITY is the typed count while WEIGHT
                            // still holds the label value.
                            selectModel.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                            selectModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                            selectModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                            selectModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                            selectModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                            selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                            selectModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                            selectModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                            selectModel.YH_QUANTITY = 0;
                            // Every manually added row gets LINE_NO 999 and YH_QUANTITY 0, in all
                            // three branches and in the shortage handler.
                            selectModel.LINE_NO = 999;
                            // Local time as text, to the second.
                            selectModel.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            dimList.Add(selectModel);
                            //发送皮衣量计算
                            if (cbCarryBox.Checked)
                            {
                                double weights = Convert.ToDouble(lblProductWeight.Text);
                                // With the carry-box option checked, send_tare is called after the
                                // row has been added to dimList.
                                send_tare("0.1");
                            }
                            // Order matters here. Inputs are cleared and the grid is rebound and
                            // refreshed so RowCount includes the new row. Only then is focus moved
                            // to the last row, which is the one just added.
                            clearData();
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            gvData.FocusedRowHandle = gvData.RowCount - 1;
                            // deleteTemp and then saveDeliveryCommandItem run for every added row;
                            // an early validation return skips both.
                            deleteTemp();
                            saveDeliveryCommandItem();
                            // The customer screen gets the product panel and the delivery list,
                            // with the focused row handle just set.
                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ShowPorductPanl(pm);
                                onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                        // Advances the plan by comparing the delivered row count with the planned
                        // items. With 5 planned and 3 rows, PlanBindData gets index 3 and SendNext
                        // gets plan[3].PRODUCT_ID. With 3 planned and 3 rows, it gets index 3 and
                        // SendNext gets "". With 3 planned and 4 rows, it gets index 2, the last
                        // item, and SendNext gets "".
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
                                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                            {
                                                // A new thread is started and not joined, so
                                                // SendNext runs off the UI thread and the handler
                                                // does not wait for it. This happens only when
                                                // AttrClass.controllerIp is non-empty.
                                                Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                                t.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                            {
                                                Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                                t.Start("");
                                            }
                                        }

                                    }
                                    else
                                    {
                                        onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel,
                                            deliveryCommandItemModel.Count - 1);
                                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                            t.Start("");
                                        }
                                    }
                                }
                            }

                        }
                        // After any confirm on this path the carry-box checkbox is disabled, even
                        // when no row was added.
                        if (cbCarryBox.Enabled)
                        {
                            cbCarryBox.Enabled = false;
                        }
                        // A fixed tare lasts for one confirm. When the button shows its cancel
                        // caption, the button, lblTare and label3 go back to their default text
                        // and colors.
                        if (btnFixedTare.Text.Equals("取消固定去皮"))
                        {
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            this.label3.Text = "皮量(KG):";
                            this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                        }
                        // Ends the SG path so the scale-client path below is not evaluated.
                        return;
                    }
                    else
                    {
                        // Each guard returns without a message. The product panel must be visible,
                        // and sHelper must hold a connected client with a terminal and a current
                        // scale.
                        if (!panelProduct.Visible)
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

                        // An unstable reading also does nothing: no message, no row and none of
                        // the later resets.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            if (!(pm == null))
                            {
                                if (String.IsNullOrEmpty(pm.PRIMARY_UNIT))
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息");
                                    return;
                                }
                                DeliveryItemDtlModel selectModel = new DeliveryItemDtlModel();
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }
                                decimal weight = 0;
                                bool flag = false;
                                if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    // For kilogram products, PACK_TYPE "1" takes the typed
                                    // quantity; other pack types take the displayed weight.
                                    if (pm.PACK_TYPE == "1")
                                    {
                                        flag = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out weight);

                                    }
                                    else
                                    {
                                        flag = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out weight);
                                    }
                                }
                                else
                                {
                                    // Counted units use the same Int32 conversion as in the SG
                                    // path, so fractional text throws.
                                    flag = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : Convert.ToInt32(txtQuantity.Text).ToString(), out weight);
                                }

                                // A failed parse or a non-positive amount ends the click without a
                                // message.
                                if (!flag || weight <= 0)
                                {
                                    return;
                                }

                                // Same (0, 9999] bound on the bag or piece count as in the SG
                                // path.
                                if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息");
                                    return;
                                }
                                decimal tare = 0;
                                decimal prealarmQuantity = 0;
                                // tare starts as pm.TARE and is replaced only for kilogram
                                // products that are not PACK_TYPE "1". For PACK_TYPE "1",
                                // RETURN_QUANTITY therefore records pm.TARE while QUANTITY stays
                                // the typed value.
                                tare = pm.TARE ?? 0;
                                if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    if (pm.PACK_TYPE == "1")
                                    {
                                        // In every case of this path WEIGHT comes from the scale's
                                        // net weight, not from the label.
                                        selectModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                                        selectModel.QUANTITY = weight;
                                    }
                                    else
                                    {
                                        // TARE_TYPE "2" applies TARE per bag: tare = bag count ×
                                        // TARE, rounded to 3 places. Example: 4 bags with TARE
                                        // 0.125 give 0.500, so a 10.000 reading yields QUANTITY
                                        // 9.500.
                                        if (pm.TARE_TYPE == "2")
                                        {
                                            if (pm.TARE == 0 || pm.TARE == null)
                                            {
                                                tare = 0;
                                            }
                                            else
                                            {
                                                // Multiplication binds tighter than ??, so this
                                                // computes (count × TARE) ?? 0; an empty count text
                                                // is treated as 0.
                                                tare = Convert.ToDecimal(txtDeliveryQuantity.Text == "" ? "0" : txtDeliveryQuantity.Text) * pm.TARE ?? 0;
                                                tare = Math.Round(Convert.ToDecimal(tare), 3);
                                            }
                                        }
                                        else
                                        {
                                            //换算方式为重量
                                            if (pm.TARE == 0 || pm.TARE == null)
                                            {
                                                tare = 0;
                                            }
                                            else
                                            {
                                                // Here TARE acts as a fraction of the weight: a
                                                // 10.000 reading with TARE 0.02 gives tare 0.200 and
                                                // QUANTITY 9.800.
                                                tare = weight * pm.TARE ?? 0;
                                                tare = Math.Round(Convert.ToDecimal(tare), 3);
                                            }
                                        }

                                        selectModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                                        // QUANTITY is the label weight minus the computed tare,
                                        // while WEIGHT keeps the scale's net value.
                                        weight = Convert.ToDecimal(weight) - tare;
                                        selectModel.QUANTITY = weight;
                                    }
                                }
                                else
                                {
                                    // Counted products carry no tare, and QUANTITY is the typed
                                    // count.
                                    tare = 0;
                                    selectModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue;
                                    selectModel.QUANTITY = weight;
                                }
                                selectModel.RETURN_QUANTITY = Convert.ToDecimal(tare);
                                selectModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                                selectModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                                selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                                selectModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                                selectModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                                selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                                selectModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                                selectModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                                selectModel.YH_QUANTITY = 0;
                                selectModel.LINE_NO = 999;
                                selectModel.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                dimList.Add(selectModel);
                                //发送皮衣量计算
                                if (cbCarryBox.Checked)
                                {
                                    // With the carry-box option checked, the scale is tared with
                                    // the current gross weight through TareScale2 after the row is
                                    // stored.
                                    double weights = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    sHelper.TareScale2(weights, true);
                                }
                                // Same clear, rebind, focus-last-row and persist order as in the
                                // SG path.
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
                            // Same plan advance and SendNext start as in the SG path. No return
                            // follows, so the method ends after the fixed-tare reset below.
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
                                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                                    t.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                                }
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                                {
                                                    Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                                    t.Start("");
                                                }
                                            }
                                        }
                                        else
                                        {
                                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel,
                                                deliveryCommandItemModel.Count - 1);
                                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                            {
                                                Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                                t.Start("");
                                            }
                                        }
                                    }

                                }

                            }
                            // Disabled only when the reading was stable, since unstable readings
                            // leave this block untouched.
                            if (cbCarryBox.Enabled)
                            {
                                cbCarryBox.Enabled = false;
                            }
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                this.label3.Text = "皮量(KG):";
                                this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }
                        }
                    }

                }
                else
                {

                    // Typed-quantity path with no scale involved.
                    if (!(pm == null))
                    {
                        if (String.IsNullOrEmpty(pm.PRIMARY_UNIT))
                        {
                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息");
                            return;
                        }
                        DeliveryItemDtlModel selectModel = new DeliveryItemDtlModel();
                        if (dimList == null)
                        {
                            dimList = new List<DeliveryItemDtlModel>();
                        }
                        decimal weight = 0;
                        bool flag = false;


                        // QUANTITY takes txtQuantity as a decimal, so fractions are allowed here,
                        // unlike counted units on the weighing paths.
                        flag = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out weight);

                        if (!flag || weight <= 0)
                        {
                            return;
                        }
                        // Same (0, 9999] bag or piece count bound.
                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                        {
                            MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息");
                            return;
                        }
                        // No tare applies: RETURN_QUANTITY and WEIGHT are both 0.
                        decimal tare = 0;
                        tare = 0;
                        selectModel.RETURN_QUANTITY = Convert.ToDecimal(tare);
                        selectModel.QUANTITY = weight;
                        selectModel.WEIGHT = Convert.ToDecimal(0);
                        selectModel.MINOR_QUANTITY = Convert.ToInt32(minquantity);
                        selectModel.DELIVERY_QUANTITY = Convert.ToDecimal(txtDeliveryQuantity.Text);
                        selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                        selectModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                        selectModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                        selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                        selectModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                        selectModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                        selectModel.YH_QUANTITY = 0;
                        selectModel.LINE_NO = 999;
                        selectModel.CREATED_DATETIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        dimList.Add(selectModel);
                        // This path does not touch the carry-box option or the fixed-tare button.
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
                    // Same plan advance as the weighing paths, based on the grid's row count after
                    // the new row.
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
                                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                            t.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                        {
                                            Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                            t.Start("");
                                        }
                                    }
                                }
                                else
                                {
                                    onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel,
                                        deliveryCommandItemModel.Count - 1);
                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                        t.Start("");
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception above is shown with its message and logged. A row already added to
                // dimList before the failure stays in the list.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                logger.Error("ex.Message" + ex.Message);
            }
        }

        /// <summary>
        /// Discards the current inputs without adding a row and puts the product panel back on the
        /// customer screen.
        /// </summary>
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {
            clearData();
            if (onLineSubCustomerScreen != null)
            {
                onLineSubCustomerScreen.ShowPorductPanl(pm);
            }
        }

        /// <summary>
        /// Records the selected product as out of stock without any weight checks. The row has zero
        /// quantities, weight and tare and MEMO "缺货".
        /// </summary>
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            try
            {
                if (pm == null)
                {
                    return;
                }
                if (!(pm == null))
                {
                    if (dimList == null)
                    {
                        dimList = new List<DeliveryItemDtlModel>();
                    }
                    // Unlike confirmed rows, this row gets no CREATED_DATETIME, and deleteTemp is
                    // not called.
                    DeliveryItemDtlModel selectModel = new DeliveryItemDtlModel();
                    selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                    selectModel.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                    selectModel.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                    selectModel.QUANTITY = 0;
                    selectModel.MINOR_QUANTITY = 0;
                    selectModel.DELIVERY_QUANTITY = 0;
                    selectModel.PRODUCT_ID = pm.PRODUCT_ID;
                    selectModel.PRODUCT_NAME = pm.PRODUCT_NAME;
                    selectModel.MEMO = "缺货";
                    selectModel.PRIMARY_UNIT = pm.PRIMARY_UNIT;
                    selectModel.YH_QUANTITY = 0;
                    selectModel.LINE_NO = 999;
                    selectModel.WEIGHT = 0;
                    selectModel.RETURN_QUANTITY = 0;
                    dimList.Add(selectModel);
                    clearData();
                }
                // As after a confirm, the carry-box option is disabled.
                if (cbCarryBox.Enabled)
                {
                    cbCarryBox.Enabled = false;
                }
                // RefreshData runs before dimList is assigned as the data source; focus then moves
                // to the last row, the shortage row.
                gvData.RefreshData();
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;
                saveDeliveryCommandItem();
                // The customer screen and the plan are updated only when the customer screen
                // exists, so SendNext starts only in that case.
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(pm);
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    // Plan advance as in Confirm, but without its Count > 0 check.
                    if (deliveryCommandItemModel != null)
                    {
                        if (deliveryCommandItemModel.Count >= gvData.RowCount)
                        {
                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                            if (deliveryCommandItemModel.Count > gvData.RowCount)
                            {
                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                    t.Start(deliveryCommandItemModel[gvData.RowCount].PRODUCT_ID);
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                    t.Start("");
                                }
                            }
                        }
                        else
                        {
                            onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                t.Start("");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown but not logged.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        /// <summary>
        /// Stores 1 in the shared texts field, marking the quantity field as the last one clicked.
        /// </summary>
        private void quantity_Click(object sender, EventArgs e)
        {
            texts = 1;
        }

        /// <summary>
        /// Stores 2 in texts, marking the delivery-quantity field as the last one clicked.
        /// </summary>
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            texts = 2;
        }
    }
}
