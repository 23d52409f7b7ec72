/*
 * Weighs and prices products for manual store deliveries, and prepares delivery orders for
 * printing. A background thread polls the scale about ten times a second. Each reading goes to the
 * UI thread, which updates the weight, tare, amount, status lights and customer screen. The poller
 * is controlled by quitFlag and threadScale, which must be stopped before they are restarted.
 * Fixed tare toggles through two scale paths and keeps the applied tare in tWeight and
 * BoxWeight.tare_weight. Keyboard shortcuts drive the same handlers, category buttons page through
 * categoryList, and delivery-order JSON is unpacked into the headers, items and boxItems lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Web;


using NLog;

using DevExpress.XtraEditors;

using MES.WMS.Common;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using PosCommons.Model.Temp;
using PosCommons.Model.DistributeModel;

using PosCommons.UI;
using PosCommons.CommonMethod;
using PosCommons.Moudule.DLL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using PrintTemplate.Model;
using UserModel = PosCommons.Model.UserModel;
namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        //打印配送订单使用
        public void printOrderData(JObject jo)
        {

            // Parses a response shaped as data.head, data.items and data.box into the form's
            // headers, items and boxItems lists. The lists are replaced on every call, so a print
            // never mixes two orders. A field is copied only when its JSON text is non-empty. A
            // JSON null gives empty text and is skipped, but a key absent from the object yields a
            // null token whose ToString throws into the catch below. price is the fallback unit
            // price for lines that carry none.
            int price = 1;

            try
            {
                JObject jo_data = JObject.Parse(jo["data"].ToString());
                JObject jo_head = JObject.Parse(jo_data["head"].ToString());
                headers = new List<PrintTemplate.Model.DeliveryHeaderPModel>();
                items = new List<PrintTemplate.Model.DeliveryItemPModel>();
                boxItems = new List<PrintTemplate.Model.DeliveryBModel>();


                // A head with no properties stops the method with a message and leaves all three
                // lists empty.
                if (jo_head != null && jo_head.Count > 0)
                {
                    DeliveryHeaderPModel model = new DeliveryHeaderPModel();

                    if (!string.IsNullOrEmpty(jo_head["docId"].ToString()))
                    {
                        model.DOC_ID = jo_head["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["updateDate"].ToString()))
                    {
                        // Convert.ToDateTime parses with the current culture; text it cannot read
                        // throws into the catch below.
                        model.CREATED_STAMP = Convert.ToDateTime(jo_head["updateDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jo_head["scaleNum"].ToString()))
                    {
                        model.SCALE_ID = jo_head["scaleNum"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["productStoreId"].ToString()))
                    {
                        model.PRODUCT_STORE_ID = jo_head["productStoreId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["productStoreName"].ToString()))
                    {
                        model.STORE_NAME = jo_head["productStoreName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["productStoreIdTo"].ToString()))
                    {
                        model.PRODUCT_STORE_ID_TO = jo_head["productStoreIdTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["productStoreNameTo"].ToString()))
                    {
                        model.STORE_NAME_TO = jo_head["productStoreNameTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["postingDate"].ToString()))
                    {
                        model.POSTING_DATE = Convert.ToDateTime(jo_head["postingDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jo_head["updateUser"].ToString()))
                    {
                        model.USER_ID = jo_head["updateUser"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["updateUserName"].ToString()))
                    {
                        model.NAME = jo_head["updateUserName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["jsPartyName"].ToString()))
                    {
                        model.DELIVERY_COMPANY_NAME = jo_head["jsPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["carrierPartyName"].ToString()))
                    {
                        model.CARRIER_COMPANY_NAME = jo_head["carrierPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["psModeName"].ToString()))
                    {
                        model.PS_MODE = jo_head["psModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["carrierPlanName"].ToString()))
                    {
                        model.CARRIER_PLAN = jo_head["carrierPlanName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["carrierModeName"].ToString()))
                    {
                        model.CARRIER_MODE = jo_head["carrierModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(jo_head["storeCurrency"].ToString()))
                    {
                        model.STORE_CURRENCY = jo_head["storeCurrency"].ToString();
                    }
                    // The header is added before the lines are checked, so an order with no lines
                    // returns with one header and empty items and boxItems.
                    headers.Add(model);
                    JArray ja_item = JArray.Parse(jo_data["items"].ToString());

                    if (ja_item != null && ja_item.Count > 0)
                    {
                        foreach (JToken temp in ja_item)
                        {
                            JObject item = (JObject)temp;
                            DeliveryItemPModel model_item = new DeliveryItemPModel();
                            if (!string.IsNullOrEmpty(item["docId"].ToString()))
                            {
                                model_item.DOC_ID = item["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["lineNo"].ToString()))
                            {
                                model_item.LINE_NO = Convert.ToInt32(item["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["productId"].ToString()))
                            {
                                model_item.PRODUCT_ID = item["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["productName"].ToString()))
                            {
                                model_item.PRODUCT_NAME = item["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["quantity"].ToString()))
                            {
                                model_item.QUANTITY = Convert.ToDecimal(item["quantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["price"].ToString()))
                            {
                                model_item.PRICE = Convert.ToDecimal(item["price"].ToString());
                            }
                            else
                            {
                                // A line with no price prints at unit price 1.
                                model_item.PRICE = price;
                            }
                            if (!string.IsNullOrEmpty(item["primaryUom"].ToString()))
                            {
                                model_item.P_UNIT = item["primaryUom"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["boxId"].ToString()))
                            {
                                model_item.BOX_ID = Convert.ToInt32(item["boxId"].ToString());
                            }
                            else
                            {
                                // Lines without a box get BOX_ID 0.
                                model_item.BOX_ID = 0;
                            }
                            if (!string.IsNullOrEmpty(item["tareQuantity"].ToString()))
                            {
                                model_item.RETURN_QUANTITY = Convert.ToDecimal(item["tareQuantity"].ToString());
                            }
                            else
                            {
                                model_item.RETURN_QUANTITY = 0;
                            }
                            if (!string.IsNullOrEmpty(model_item.RETURN_QUANTITY.ToString()) || !string.IsNullOrEmpty(model_item.QUANTITY.ToString()))
                            {
                                // Gross is net quantity plus tare; for example, quantity 2.500
                                // with tareQuantity 0.300 gives 2.800.
                                model_item.GROSS_QUANTITY = model_item.QUANTITY + model_item.RETURN_QUANTITY;
                            }

                            if (!string.IsNullOrEmpty(item["syncDate"].ToString()))
                            {
                                model_item.SYNC_DATE = Convert.ToDateTime(item["syncDate"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["scaleId"].ToString()))
                            {
                                model_item.SCALE_ID = Convert.ToInt32(item["scaleId"].ToString());
                            }

                            items.Add(model_item);
                        }
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox("无订单明细，无法打印!", "提示信息", MessageBoxButtons.OK);
                        return;
                    }
                    // Box records are optional: an empty array leaves boxItems empty and shows no
                    // message.
                    JArray ja_box = JArray.Parse(jo_data["box"].ToString());

                    if (ja_box != null && ja_box.Count > 0)
                    {
                        foreach (JToken temp in ja_box)
                        {
                            JObject box = (JObject)temp;
                            DeliveryBModel modelBox = new DeliveryBModel();
                            if (!string.IsNullOrEmpty(box["docId"].ToString()))
                            {
                                modelBox.DOC_ID = box["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(box["boxId"].ToString()))
                            {
                                modelBox.BOX_ID = Convert.ToInt32(box["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(box["weight"].ToString()))
                            {
                                modelBox.WEIGHT = Convert.ToDecimal(box["weight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(box["boxWeight"].ToString()))
                            {
                                modelBox.BOX_WEIGHT = Convert.ToDecimal(box["boxWeight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(box["scaleId"].ToString()))
                            {
                                modelBox.SCALE_ID = Convert.ToInt32(box["scaleId"].ToString());
                            }

                            boxItems.Add(modelBox);
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox("无订单头信息，无法打印!", "提示信息", MessageBoxButtons.OK);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any parse or conversion failure shows one generic message and is logged; the
                // lists are emptied, so nothing is printed.
                headers = new List<PrintTemplate.Model.DeliveryHeaderPModel>();
                items = new List<PrintTemplate.Model.DeliveryItemPModel>();
                MessageUtil.ShowMessageBox("获取订单明细异常，请稍后再试！", "提示信息", MessageBoxButtons.OK);
                logger.Error("失败：" + ex.Message);
            }
        }

        #region 事件处理

        /// <summary>
        /// Starts reading the scale when the form first appears, unless the login marks this
        /// station as non-weighing with IS_WEIGHT "N". An empty IS_WEIGHT counts as weighing.
        /// </summary>
        private void ManualDelivery_Shown(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(UserModel.UserLoginModel.IS_WEIGHT) || !UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // Switches off the Windows Forms cross-thread check, so the background weight
                    // reader may touch controls directly.
                    CheckForIllegalCrossThreadCalls = false;

                    if (AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                        logger.Info("手动配送称台品牌：" + AttratiItem.scaleType);
                    }
                    else
                    {
                        // The null check on thread keeps a second reader from starting if this
                        // handler runs again.
                        if (thread == null)
                        {
                            this.thread = new System.Threading.Thread(new System.Threading.ThreadStart(weight));
                            this.thread.Start();
                        }
                    }
                }
                else
                {
                    // Without weighing, the scale buttons are disabled and carry-box is unchecked,
                    // which leaves count entry as the only input.
                    btnTare.Enabled = false;
                    btnClearTare.Enabled = false;
                    btnWeight.Enabled = false;
                    cbCarryBox.Enabled = false;
                    cbCarryBox.Checked = false;
                    btnFixedTare.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息", MessageBoxButtons.OK);
            }
        }

        //实时获取秤重量
        private void getSgWeight()
        {
            // Stopping before starting keeps at most one polling thread alive, even when this is
            // called repeatedly.
            killWeightThread();
            startWeightThread();
        }

        private void killWeightThread()
        {
            if (threadScale != null)
            {
                // Setting quitFlag ends the loop in WeightThread after its current read and sleep.
                // Join blocks the caller until then, so the old thread is gone before a new one is
                // created.
                quitFlag = true;
                threadScale.Join();
            }
        }

        private void startWeightThread()
        {
            clblStable.bColor = Color.White;
            clblZero.bColor = Color.White;
            clblTara.bColor = Color.White;

            lblProductWeight.Text = "0.000";
            // quitFlag must be cleared before the new thread starts, or its loop would exit at
            // once.
            quitFlag = false;
            threadScale = new Thread(WeightThread);
            threadScale.Start();
        }

        /// <summary>
        /// Polls the scale about every 100 ms until quitFlag is set.
        /// </summary>
        private void WeightThread()
        {
            while (!quitFlag)
            {
                this.getweight();
                Thread.Sleep(100);
            }
        }

        private void getweight()
        {
            byte[] bytes_weight = new byte[50];
            try
            {
                // read_standard fills the 50-byte buffer. Any return code other than 0xf0 is
                // thrown and caught, and a failed read resets the shown weight to 0.000.
                int rc = read_standard(bytes_weight);
                if (rc != 0xf0) throw new Exception(rc.ToString());
                showWeight(bytes_weight);
            }
            catch (Exception ex)
            {
                try
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                    }));
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Signature used to re-post showWeight onto the UI thread.
        /// </summary>
        delegate void handleShowWeight(byte[] b);
        private void showWeight(byte[] bytes_weight)
        {
            try
            {
                //当返回线程不等于单签线程时
                if (this.InvokeRequired)
                {
                    // BeginInvoke queues the call on the UI thread without waiting, so the polling
                    // thread never blocks on the form.
                    this.BeginInvoke(new handleShowWeight(showWeight), new object[] { bytes_weight });
                    return;
                }

                // Bytes 1 to 7 are shown as the weight text and bytes 9 to 15 as the tare text,
                // decoded with the system default code page.
                string Weight = Encoding.Default.GetString(bytes_weight, 1, 7);
                string TaraW = Encoding.Default.GetString(bytes_weight, 9, 7);

                lblProductWeight.Text = Weight;
                lblCurrentWeight.Text = Weight;
                lblTaraW.Text = TaraW;
                if (pm != null)
                {
                    // Products sold by WT_kg are priced by the displayed weight; for example,
                    // 1.250 at 12.80 gives 16.00. Other units are priced by the whole-number count
                    // in txtQuantity, and a missing DELIVERY_PRICE counts as 0.
                    if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                    {
                        lblAmount.Text = Math.Round((string.IsNullOrEmpty(lblProductWeight.Text) ? 0M : Convert.ToDecimal(lblProductWeight.Text))
                            * (pm.DELIVERY_PRICE ?? 0M), 2).ToString("#0.00");
                    }
                    else
                    {
                        lblAmount.Text = Math.Round(((decimal)(string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)))
                            * (pm.DELIVERY_PRICE ?? 0M), 2).ToString("#0.00");
                    }
                }
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                    // The customer screen shows the typed count while count entry is visible, and
                    // the scale weight otherwise.
                    String quantity = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                    onLineSubCustomerScreen.ShowPorductQuantity(quantity);
                }

                // In the first byte, bit 0 drives the stable light, bit 1 the zero light and bit 2
                // the tare light; a set bit turns its light red.
                byte status = bytes_weight[0];
                if ((status & 1) != 0) clblStable.bColor = Color.Red; else clblStable.bColor = Color.White;
                if ((status & 2) != 0) clblZero.bColor = Color.Red; else clblZero.bColor = Color.White;
                if ((status & 4) != 0) clblTara.bColor = Color.Red; else clblTara.bColor = Color.White;
            }
            catch (Exception ex)
            {

            }
        }


        //输入框修改时事件
        private void txtQuantity_EditValueChanged(object sender, EventArgs e)
        {
            // Only in non-weighing mode does editing the count reprice the line, since in weighing
            // mode showWeight reprices on every poll. The amount is rounded to two places but not
            // formatted with #0.00 as showWeight does.
            if (!string.IsNullOrEmpty(UserModel.UserLoginModel.IS_WEIGHT) && UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
            {
                lblAmount.Text = Math.Round((Convert.ToDecimal(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text)
                            * (pm == null ? 0M : (pm.DELIVERY_PRICE ?? 0M))), 2).ToString();
            }
        }

        //键盘点击事件
        private void ManualDelivery_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms when the product panel has a positive typed count, or else when the
            // scale shows a positive weight.
            if (e.KeyCode == Keys.Enter)
            {
                if (panelProduct.Visible && txtQuantity.Visible &&
                    !string.IsNullOrEmpty(txtQuantity.Text) && Convert.ToDecimal(txtQuantity.Text) > 0)
                {
                    btnConfirm_Click(null, null);
                }

                else if (!string.IsNullOrEmpty(lblProductWeight.Text) && (Convert.ToDecimal(lblProductWeight.Text) > 0))
                {
                    btnConfirm_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // On the SG scale, F1 sends a tare of 0.1 and F2 zeroes the scale directly. Other
                // scales go through the tare and clear-tare button handlers.
                if (AttratiItem.scaleType == "SG")
                {
                    send_tare("0.1");
                }
                else
                {
                    btnTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                if (AttratiItem.scaleType == "SG")
                {
                    int read_code = send_zero();
                }
                else
                {
                    btnClearTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                // F3 to F6 reuse the fixed-tare, weigh, complete and store-name-label handlers.
                btnFixedTare_Click(null, null);
            }
            else if (e.KeyCode == Keys.F4)
            {
                btnWeight_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
            {
                btnComplete_Click(null, null);
            }
            else if (e.KeyCode == Keys.F6)
            {
                simpleButton1_Click(null, null);
            }

        }

        #endregion

        #region 按钮事件处理

        //固定去皮按钮点击事件
        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            // The button's own text holds the toggle state: "固定去皮" means apply fixed tare, and any
            // other text means cancel it.
            try
            {
                if (AttratiItem.scaleType == "SG")
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        // With carry-box on, fixed tare is refused once any entered line has a
                        // BOX_ID that is null or 0, meaning it was recorded outside a box.
                        if (cbCarryBox.Checked && gvData.RowCount > 0)
                        {
                            int Box = dimList.Count(p => (p.BOX_ID ?? 0) == 0);
                            if (Box > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息", MessageBoxButtons.OK);
                                return;
                            }
                        }

                        // The fixed tare comes from the logged-in user's WEIGHT and must be above
                        // 0.
                        if ((UserLoginModel.WEIGHT ?? 0) <= 0)
                        {
                            MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MessageBoxButtons.OK);
                            return;
                        }

                        BoxWeight.tare_weight = UserLoginModel.WEIGHT ?? 0;

                        send_tare(BoxWeight.tare_weight.ToString());

                        // tWeight records the applied tare for the rest of the form. lblTaraW is
                        // set at once instead of waiting for the next poll.
                        tWeight = BoxWeight.tare_weight;
                        lblTaraW.Text = Convert.ToDecimal(tWeight).ToString();
                        btnFixedTare.Text = "取消固定去皮";


                        lblTare.Text = "固定去皮";
                        lblTare.ForeColor = Color.Red;

                        label3.Text = "固定去皮:";
                        label3.ForeColor = Color.Red;
                    }
                    else
                    {
                        // Cancelling zeroes the scale and resets tWeight, the tare labels and the
                        // customer screen's product panel.
                        int scale_code = send_zero();

                        tWeight = 0;
                        lblTaraW.Text = "0.000";
                        btnFixedTare.Text = "固定去皮";


                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;

                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;

                        if (onLineSubCustomerScreen != null)
                        {
                            //清除掉对客显示屏上的商品资料显示
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                        }
                    }
                }
                else
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        #region //获取称风系统设置
                        // Each sHelper check returns silently when the scale client is missing or
                        // disconnected, which leaves the button state unchanged.
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (sHelper.m_Client.IsConnected == false) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                        // A scale already in NET mode has a tare on it, so fixed tare is refused.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode ==
                            IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NET)
                        {
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息", MessageBoxButtons.OK);
                            return;
                        }
                        #endregion

                        if (cbCarryBox.Checked && gvData.RowCount > 0)
                        {
                            int Box = dimList.Count(p => (p.BOX_ID ?? 0) == 0);
                            if (Box > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息", MessageBoxButtons.OK);
                                return;
                            }
                        }

                        // BoxWeight.tare_weight is loaded from the user's WEIGHT only while it is
                        // 0; after that, the stored value is reused on every apply.
                        if (BoxWeight.tare_weight == 0)
                        {
                            if ((UserLoginModel.WEIGHT ?? 0) <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MessageBoxButtons.OK);
                                return;
                            }

                            BoxWeight.tare_weight = UserLoginModel.WEIGHT ?? 0;
                            #region //进行去皮操作

                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (sHelper.m_Client.IsConnected == false) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                            // A false result from TareScale stops the handler before any form
                            // state changes.
                            bool ok = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            if (ok == false) return;
                            #endregion
                        }
                        else
                        {

                            #region //进行去皮操作

                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (sHelper.m_Client.IsConnected == false) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                            bool ok = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            if (ok == false) return;
                        }
                        #endregion

                        // The form moves to the fixed-tare state only when the scale reports NET
                        // mode, so the button text follows the scale rather than the request.
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NET)
                        {
                            tWeight = BoxWeight.tare_weight;
                            btnFixedTare.Text = "取消固定去皮";

                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;

                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        #region //取消去皮操作

                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (sHelper.m_Client.IsConnected == false) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                        // Clears the tare on the scale; the labels below wait for the scale to
                        // confirm.
                        sHelper.ClearScale();

                        #endregion

                        tWeight = 0;


                        #region 查询当前故障状态
                        // The labels reset only if the scale then reports OFF mode. Otherwise the
                        // button keeps its cancel text, even though tWeight is already 0.
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                        {
                            tWeight = 0;
                            ///取消去皮或者自动去皮，整个信息更新完成，表示去皮信号消失，取消固定去皮按钮就会显示.
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;

                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;

                            if (onLineSubCustomerScreen != null)
                            {
                                //清除掉对客显示屏上的商品资料显示
                                onLineSubCustomerScreen.ShowPorductPanl(null);
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in either scale path is shown to the user as its raw message.
                MessageUtil.ShowMessageBox(ex.Message, MessageBoxButtons.OK);
            }
        }

        //前一页
        private void btnCategoryUp_Click(object sender, EventArgs e)
        {
            // The category buttons show a window onto categoryList: on page p, button i gets entry
            // (p-1)×4+i, with FX_NAME as the text and FL_CODE as the tag. Going back always lands
            // on a full page, so every button gets both values.
            btnCategoryDown.Enabled = true;
            if (categoryList == null)
                return;
            int page_count = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));
            if (currentCategoryPage > 1)
            {
                currentCategoryPage -= 1;
                for (int i = 0; i < cbuttons.Count; i++)
                {
                    cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                    cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                }
                if (currentCategoryPage == 1)
                {
                    // Reaching page 1 disables the previous-page button.
                    btnCategoryUp.Enabled = false;
                }

            }
            else
            {
                btnCategoryUp.Enabled = false;
            }
        }

        //下一页
        private void btnCategoryDown_Click(object sender, EventArgs e)
        {
            btnCategoryUp.Enabled = true;
            // page_count is the category count divided by the button count, rounded up; for
            // example, 10 categories on 4 buttons give 3 pages.
            if (categoryList == null)
                return;
            int page_count = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));
            if (currentCategoryPage < page_count)
            {
                currentCategoryPage += 1;
                //将按钮的文本值和tag值重新赋值
                if (currentCategoryPage < page_count)
                {
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                        cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                    }
                }
                else
                {
                    // The last page shows only the entries left over. With 10 categories, page 3
                    // holds 10 − 8 = 2, so buttons 2 and 3 get empty text while their Tag keeps
                    // the previous page's code.
                    btnCategoryDown.Enabled = false;
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        if (i < categoryList.Count - 4 * (currentCategoryPage - 1))
                        {
                            cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                            cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                        }
                        else
                        {
                            cbuttons[i].Text = "";
                        }
                    }
                }
            }
            else
            {
                btnCategoryDown.Enabled = false;
            }
        }

        //打印小标
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Printing runs on its own thread so the form stays responsive; here only a
                // failure to start that thread is logged.
                Thread th = new Thread(new ParameterizedThreadStart(printStoreName));
                th.Start();
            }
            catch (Exception ex)
            {
                logger.Debug("手动在线打印店名失败！" + ex.Message);
            }
        }

        //打印小标
        private void printStoreName(object obje)
        {
            try
            {
                object objl = null;
                // Runs OnLinePrintStoreName in PrintTemplate.dll through DllInvoke, passing
                // scaleId, DanStoreName, OrderHeaderModel.GEO_NAME and BrandName. The result comes
                // back in objl.
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintStoreName",
                                                                     new object[] { scaleId, DanStoreName, OrderHeaderModel.GEO_NAME, BrandName }, out objl);

                if (objl != null)
                {
                    // A false result shows a message, while a null result is ignored.
                    if (!(bool)objl)
                    {
                        MessageUtil.ShowMessageBox("打印失败.", MessageBoxIcon.Information);
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug level and shown to the user.
                logger.Debug("手动在线打印店名调用失败！" + ex.Message);
                MessageUtil.ShowMessageBox("打印失败.", 3);
            }
        }

        #endregion

        /// <summary>
        /// Turns a package count into the quantity field. WT_kg products with PACK_TYPE "1"
        /// multiply by PACK_WEIGHT, so 3 packs of 2.5 give 7.5; WT_kg products of other pack types
        /// leave txtQuantity as it is. Other units multiply by PACK_QUANTITY, which defaults to 1,
        /// so 3 packs of 12 give 36. Clearing the count clears the quantity.
        /// </summary>
        private void txtDeliveryQuantity_EditValueChanged(object sender, EventArgs e)
        {
            if (txtDeliveryQuantity.Text == "")
            {
                txtQuantity.Text = "";
            }
            else
            {
                if (pm != null)
                {
                    if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                    {
                        if (pm.PACK_TYPE == "1")
                        {
                            decimal packweight = Convert.ToDecimal((pm.PACK_WEIGHT == null) ? "0.00" : pm.PACK_WEIGHT.ToString());
                            // Convert.ToInt32 throws on package text that is not a whole number,
                            // and this handler does not catch it.
                            txtQuantity.Text = (packweight * Convert.ToInt32(txtDeliveryQuantity.Text)).ToString();
                        }
                    }
                    else
                    {
                        int quantity = Convert.ToInt32((pm.PACK_QUANTITY == null) ? "1" : pm.PACK_QUANTITY.ToString());
                        txtQuantity.Text = (quantity * Convert.ToInt32(txtDeliveryQuantity.Text)).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
