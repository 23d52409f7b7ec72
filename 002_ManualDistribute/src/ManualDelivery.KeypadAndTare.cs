/*
 * Handles the manual delivery screen's shortage button, numeric keypad, live scale readout and
 * tare/zero buttons, plus two database lookups. The shortage handler appends a zero-quantity line
 * for the current product `pm` to `dimList`, rebinds the grid, saves the delivery command item,
 * and then updates whichever customer screen `subScreen` selects. It also sends the next planned
 * product to the controller on a new thread. The keypad buttons share the `texts` field, which
 * decides whether digits go into the quantity box or the delivery quantity box. `weight()` must
 * run before the tare and zero buttons can reach the scale helper client. The scale event handler
 * keeps the weight labels, the amount and the customer screen current on every reading.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using IND880.Advance.APIClient.Events;
using IND880.Advance.APIClient.APIServiceReference;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Moudule;
using System.Threading;
using System.Collections.Generic;
using System.Data.SqlClient;
using PosCommons.UI;
using PosCommons.Model.UserModel;
using System.Text;

namespace ManualDistribute
{
    public partial class ManualDelivery : BaseForm
    {
        //缺货按钮
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            // Any exception raised while recording the shortage or refreshing the screens is shown
            // in a message box rather than passed to the caller.
            try
            {
                // `pm` holds the product being handled; with no product selected, the button does
                // nothing.
                if (pm == null)
                {
                    return;
                }
                //增加一条数据
                if (pm != null)
                {
                    // The list is created on the first recorded line, so a later grid bind never
                    // gets null.
                    if (dimList == null)
                    {
                        dimList = new List<DeliveryItemDtlModel>();
                    }

                    DeliveryItemDtlModel item = new DeliveryItemDtlModel();
                    item.PRODUCT_ID = pm.PRODUCT_ID;

                    // Null delivery prices become 0, so the shortage line always has a numeric
                    // price.
                    item.PRICE = Convert.ToDecimal(pm.DELIVERY_PRICE ?? 0);
                    item.PRICE1 = Convert.ToDecimal(pm.DELIVERY_PRICE_1 ?? 0);
                    // All three quantities are zero and the memo is set, which marks the line as a
                    // shortage rather than a weighed delivery.
                    item.QUANTITY = 0;
                    item.MINOR_QUANTITY = 0;
                    item.DELIVERY_QUANTITY = 0;
                    item.PRODUCT_ID = pm.PRODUCT_ID;
                    item.PRODUCT_NAME = pm.PRODUCT_NAME;
                    item.MEMO = "缺货";
                    item.PRIMARY_UNIT = pm.PRIMARY_UNIT;

                    // The line is added before `clearData()` because `clearData()` hides the
                    // product panel, empties both entry boxes and sets `pm` to null.
                    dimList.Add(item);

                    //清除输入数据
                    clearData();
                }

                // Once any line is recorded, the carry-box checkbox stays disabled.
                if (cbCarryBox.Enabled)
                {
                    cbCarryBox.Enabled = false;
                }

                gvData.RefreshData();

                // The grid is rebound to the list, and focus moves to the last row, which is the
                // line just added.
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;

                //保存销售指令
                saveDeliveryCommandItem();

                //在副屏显示商品图片、名称、价格,订单最后一条信息,最后商品图片、名称、价格，剩余订单
                if (subScreen == "1")
                {
                    // The `subScreen` value "1" selects `customerScreen`; any other value uses
                    // `subCustomerScreen`, and the else branch repeats the same steps for it.
                    if (customerScreen != null)
                    {
                        customerScreen.ShowPorductPanl(pm);
                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                        if (deliveryCommandItemModel != null)
                        {
                            // The planned command items are compared with the rows recorded so
                            // far. For example, with 5 planned and 3 rows, the plan is bound at
                            // index 3 and the controller gets plan[3], the first item not yet
                            // recorded. With 3 planned and 3 rows, the controller gets an empty
                            // string. With 2 planned and 3 rows, the plan is bound at its last
                            // index, 1, and the controller gets an empty string.
                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                            {
                                customerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                if (deliveryCommandItemModel.Count > gvData.RowCount)
                                {
                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        //控制屏幕显示
                                        Thread t = new Thread(new ParameterizedThreadStart(SendNext));
                                        // `SendNext` runs on a new thread with the product id as
                                        // its argument, so this click handler does not wait for
                                        // it. This only happens when a controller IP is
                                        // configured.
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
                                // More rows than planned items means the plan has run out, so the
                                // plan view stays on its last entry and the controller gets an
                                // empty id.
                                customerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    //控制屏幕显示
                                    Thread tt = new Thread(new ParameterizedThreadStart(SendNext));
                                    tt.Start("");
                                }
                            }
                        }


                    }
                }
                else
                {
                    if (subCustomerScreen != null)
                    {
                        subCustomerScreen.ShowPorductPanl(pm);
                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                        if (deliveryCommandItemModel != null)
                        {
                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                            {
                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                if (deliveryCommandItemModel.Count > gvData.RowCount)
                                {
                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        //控制屏幕显示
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
                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    //控制屏幕显示
                                    Thread tt = new Thread(new ParameterizedThreadStart(SendNext));
                                    tt.Start("");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MsgBoxType.MsgBoxBtnOK);
            }
        }

        /// <summary>
        /// Makes the quantity box the target of the keypad buttons.
        /// </summary>
        private void quantity_Click(object sender, EventArgs e)
        {
            texts = 1;
        }

        /// <summary>
        /// Makes the delivery quantity box the target. Any `texts` value other than 1 behaves the
        /// same way.
        /// </summary>
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            texts = 2;
        }

        /// <summary>
        /// `SendKeys` types into whichever control has focus, so the target box is focused first
        /// and the button's own caption is sent as the keystroke.
        /// </summary>
        private void number_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                txtQuantity.Focus();
                SimpleButton s = (SimpleButton)sender;
                SendKeys.Send(s.Text);
            }
            else
            {
                txtDeliveryQuantity.Focus();
                SimpleButton s = (SimpleButton)sender;
                SendKeys.Send(s.Text);
            }


        }

        /// <summary>
        /// The backspace keystroke goes to whichever control has focus at that moment.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            SendKeys.Send("{BACKSPACE}");
        }

        /// <summary>
        /// Clearing empties the quantity box but resets the delivery quantity box to "1" instead of
        /// leaving it blank.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                txtQuantity.Text = null;
            }
            else
            {
                txtDeliveryQuantity.Text = "1";
            }
        }

        /// <summary>
        /// Creates the scale helper and attaches the weight handler before calling `Listen()`. The
        /// tare and zero buttons later use this same `sHelper` instance.
        /// </summary>
        private void weight()
        {
            try
            {
                sHelper = new ScaleHelpers();

                //监听事件
                sHelper.ScaleWeightReceivedEventHandler = delegate(object s, ScaleWeightDataEventArgs e)
                {
                    // Only stable readings update the net, current and tare labels. An unstable
                    // reading zeroes the weight labels, keeps the last tare label and shows the
                    // unstable-or-zero message.
                    if (e.Data.WeightStable)
                    {
                        // 显示称重数据
                        lblProductWeight.Text = e.Data.NetWeight.WeightValue != 0 ?
                            Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000") : "0.000";

                        lblCurrentWeight.Text = e.Data.NetWeight.WeightValue != 0 ?
                                Math.Round(e.Data.NetWeight.WeightValue, 3).ToString("#0.000") : "0.000";

                        lblTaraW.Text = e.Data.TareWeight.WeightValue != 0 ?
                            Math.Round(e.Data.TareWeight.WeightValue, 3).ToString("#0.000") : "0.000";

                        clblStable.bColor = Color.Red;
                        // A stable but zero net weight still shows the unstable-or-zero message.
                        lblMessage.Text = e.Data.NetWeight.WeightValue != 0 ? "" : "重量不稳定或重量为0";

                        if (pm != null)
                        {
                            // Products whose primary unit is "WT_kg" are priced by the displayed
                            // weight; all others are priced by the whole-number quantity in the
                            // quantity box. For example, 1.235 kg at 12.50 gives 15.4375, which is
                            // shown as "15.44".
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                lblAmount.Text = Math.Round((string.IsNullOrEmpty(lblProductWeight.Text) ? 0 : Convert.ToDecimal(lblProductWeight.Text)) * (pm.DELIVERY_PRICE ?? 0), 2).ToString("#0.00");
                            }
                            else
                            {
                                lblAmount.Text = Math.Round((Convert.ToDecimal(string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text))) * (pm.DELIVERY_PRICE ?? 0), 2).ToString("#0.00");
                            }
                        }
                    }
                    else
                    {
                        lblMessage.Text = "重量不稳定或重量为0";
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                        clblStable.bColor = Color.White;
                    }

                    //在副屏显示称重信息
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            // When the quantity box is hidden, the customer screen shows the
                            // weight as the product quantity; otherwise it shows the typed
                            // quantity.
                            string count = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                            customerScreen.ShowPorductQuantity(count);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            string count = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                            subCustomerScreen.ShowPorductQuantity(count);
                        }
                    }

                    // The tare indicator turns red in net weighing mode and white otherwise, for
                    // every reading, stable or not.
                    if (e.Data.ScaleWeighingMode.Equals(enumScaleWeighingMode.NetWeighing))
                    {
                        clblTara.bColor = Color.Red;
                    }
                    else
                    {
                        clblTara.bColor = Color.White;
                    }
                };
                sHelper.Listen();
            }
            catch (Exception ex)
            {
                // Setup failures are only written to the log, so the screen carries on without
                // scale events.
                LogHelpler.WriteLog("weight() error" + ex.Message);
            }
        }

        /// <summary>
        /// Resets the product panel and entry boxes and drops the current product. Callers must
        /// read anything they need from `pm` before calling this.
        /// </summary>
        private void clearData()
        {
            panelProduct.Visible = false;
            lblProductWeight.Text = "0.000";
            txtQuantity.Text = null;
            txtDeliveryQuantity.Text = null;
            pm = null;
        }

        //去皮操作
        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                // Scale type "SG" tares through `send_tare`. Other scales go through the helper
                // client and need a connected terminal with a current scale.
                if (AttratiItem.scaleType == "SG")
                {
                    int n = send_tare("0.1");
                }
                else
                {
                    // Each missing link in the helper client chain ends the click silently, with
                    // no message.
                    bool isSucceedTare = false;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                    // In fixed-tare state ("取消固定去皮" showing) while in net mode, the scale is
                    // re-tared at its current gross weight, `tWeight` takes that gross value, and
                    // the button and labels go back to their normal tare captions.
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {
                            isSucceedTare = sHelper.TareScale(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            // A failed tare leaves `tWeight` and the labels unchanged.
                            if (!isSucceedTare) return;

                            tWeight = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue);
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
                            return;
                        }
                    }

                    // In gross mode the tare call passes 0, and `tWeight` is then read from the
                    // scale's net weight.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.GrossWeighing)
                    {
                        isSucceedTare = sHelper.TareScale(0, true);
                        if (!isSucceedTare) return;

                        tWeight = Convert.ToDecimal(sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }

        }

        //归零去皮
        private void btnClearTare_Click(object sender, EventArgs e)
        {
            try
            {
                // For "SG" scales, the tare value is copied into the current weight label before
                // zeroing, and the tare label is then reset to "0.000".
                if (AttratiItem.scaleType == "SG")
                {
                    lblCurrentWeight.Text = lblTaraW.Text;
                    int n = send_zero();
                    lblTaraW.Text = "0.000";

                    // If fixed-tare mode was active, its button and labels are restored to their
                    // default captions and colours.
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
                    if (sHelper == null) return;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return;
                    if (sHelper.m_Client.Terminal == null) return;
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                    // Clears the scale, then resets the stored tare value and its label to zero.
                    sHelper.ClearScale();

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
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        /// <summary>
        /// Looks up the store row by id through a parameterized query and returns the carrier party
        /// id from the first match, or an empty string when nothing matches.
        /// </summary>
        private string queryCarrierPartyId(string productStoreId)
        {
            string carrierPartyId = "";
            //库区信息
            StringBuilder productStoreSql = new StringBuilder();
            productStoreSql.Append(" SELECT * FROM PRODUCT_STORE ");
            productStoreSql.Append(" WHERE PRODUCT_STORE_ID=@PRODUCT_STORE_ID ");

            SqlParameter[] parameters = {
                                        new SqlParameter("@PRODUCT_STORE_ID",productStoreId)
                                    };
            DataBase db = new DataBase();
            List<UserModel> productStoreList = db.GetDataSql<UserModel>(productStoreSql.ToString(), parameters);
            if (productStoreList.Count > 0)
            {
                carrierPartyId = productStoreList[0].CARRIER_PARTY_ID;
            }

            return carrierPartyId;
        }

        /// <summary>
        /// 库存状态转换
        /// </summary>
        /// <param name="storeStatus"></param>
        /// <returns></returns>
        private string getStoreStatus(string statusType, string storeStatus)
        {
            string strStatus = "";

            StringBuilder sql_Sotre = new StringBuilder();
            sql_Sotre.Append(" SELECT * FROM ZDEV_PARAM_CONTENT ");
            sql_Sotre.Append(" WHERE  FL_CODE=@FL_CODE  AND FX_CODE=@FX_CODE ");
            //库区
            SqlParameter[] parameters_Sorte = {
                                        new SqlParameter("@FL_CODE",statusType),
                                        new SqlParameter("@FX_CODE",storeStatus)
                                    };

            DataBase db = new DataBase();
            List<ZdevParamContent> storeList = db.GetDataSql<ZdevParamContent>(sql_Sotre.ToString(), parameters_Sorte);
            if (storeList.Count > 0)
            {
                strStatus = storeList[0].FX_NAME;
            }
            else
            {
                strStatus = "";
            }
            return strStatus;
        }
    }
}
