/*
 * Handles the on-screen keypad, live scale readings, tare and zero commands, and submission of the
 * finished store delivery. Keypad buttons type into whichever quantity box the texts flag selects.
 * weight() attaches a handler to the scale helper, so each reading refreshes the weight labels,
 * the amount, the indicator lights and the customer screen. btnComplete_Click builds the delivery
 * JSON by hand from dimList and dbm, posts it, prints the returned order and then resets the form
 * and re-tares the scale. The same reset also runs when the server replies that the record already
 * exists, so either reply ends the store's delivery.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using MainProject;
using MES.WMS.Common.SPMES_PTL_API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Moudule.DLL;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.APIServiceReference;
using NLog;

namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        #region 初始化
        /// <summary>
        /// texts == 1 routes keys to txtQuantity; any other value routes them to
        /// txtDeliveryQuantity. Focus is set first because SendKeys delivers keystrokes to the
        /// focused control, so without it the digits would go to whatever had focus last.
        /// </summary>
        private void number_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                txtQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton s = (DevExpress.XtraEditors.SimpleButton)sender;
                // The button caption is sent as typed text, so the "00" button enters two zeros
                // and the "." button enters a dot.
                SendKeys.Send(s.Text);
            }
            else
            {
                txtDeliveryQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton s = (DevExpress.XtraEditors.SimpleButton)sender;
                SendKeys.Send(s.Text);
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // The backspace goes to whichever control has focus, normally the box last focused by
            // number_Click or by tapping it.
            SendKeys.Send("{BACKSPACE}");
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // The two boxes clear differently: txtQuantity becomes empty, while
            // txtDeliveryQuantity goes back to "1" rather than to empty.
            if (texts == 1)
            {
                txtQuantity.Text = null;
            }
            else
            {
                txtDeliveryQuantity.Text = "1";
            }
        }
        #endregion

        #region 加载重量
        /// <summary>
        /// Each call creates a new ScaleHelpers, assigns it to sHelper and attaches the reading
        /// handler; Listen starts delivery. The try only covers this setup, so an exception thrown
        /// later inside the handler is not caught here. Setup failures are logged, not shown.
        /// </summary>
        private void weight()
        {
            try
            {
                sHelper = new ScaleHelpers();
                sHelper.ScaleWeightReceivedEventHandler = (s, e) =>
                {
                    //重量
                    if (e.Data.WeightStable)
                    {
                        // Net weight is rounded to three decimals and formatted, e.g. 1.23456
                        // becomes "1.235"; an exact zero shows "0.000".
                        lblProductWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue,3).ToString("#0.000");
                        lblCurrentWeight.Text = e.Data.NetWeight.WeightValue == 0 ? "0.000" : Math.Round(e.Data.NetWeight.WeightValue,3).ToString("#0.000");
                        lblTaraW.Text = e.Data.TareWeight.WeightValue == 0 ? "0.000" :Math.Round(e.Data.TareWeight.WeightValue,3).ToString("#0.000");
                        // A red stability light means a stable reading; the else branch turns it
                        // white.
                        clblStable.bColor = Color.Red;
                        // A stable but zero net weight still shows the unstable-or-zero warning;
                        // any nonzero weight clears it.
                        lblMessage.Text = e.Data.NetWeight.WeightValue == 0 ? "重量不稳定或重量为0" : "";

                        // The amount is only recalculated while a product is selected; clearData
                        // sets pm to null and stops this.
                        if (pm != null)
                        {
                            // Pricing rule: a "WT_kg" product with PACK_TYPE "1" and every
                            // non-"WT_kg" product are priced by the count in txtQuantity. Other
                            // "WT_kg" products are priced by the displayed net weight. A missing
                            // DELIVERY_PRICE counts as 0.
                            if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                if (pm.PACK_TYPE == "1")
                                {
                                    // An empty box counts as 0. Convert.ToInt32 throws on text
                                    // that is not a whole number, e.g. 3 items at 4.50 gives
                                    // "13.50".
                                    lblAmount.Text = Math.Round((decimal)(string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)) * pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString("#0.00");
                                }
                                else
                                {
                                    // Reads back the label set just above, so the rounded weight
                                    // is priced, e.g. "2.500" at 12.00 gives "30.00".
                                    lblAmount.Text = Math.Round((string.IsNullOrEmpty(lblProductWeight.Text) ? 0 : Convert.ToDecimal(lblProductWeight.Text)) * pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString("#0.00");
                                }
                            }
                            else
                            {
                                lblAmount.Text = Math.Round((decimal)(string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)) * pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString("#0.00");
                            }
                        }
                    }
                    else
                    {
                        // An unstable reading zeros both weight labels but leaves the tare label
                        // and the last amount unchanged.
                        lblMessage.Text = "重量不稳定或重量为0";
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                        clblStable.bColor = Color.White;
                    }

                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);

                        // The customer screen shows the typed count when txtQuantity is visible,
                        // otherwise the product weight label.
                        string quantity = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                        onLineSubCustomerScreen.ShowPorductQuantity(quantity);
                    }

                    // The tare light follows the scale mode on every reading, stable or not: red
                    // in NetWeighing, white otherwise.
                    if (e.Data.ScaleWeighingMode.Equals(enumScaleWeighingMode.NetWeighing))
                    {
                        //如果处于在固定去皮状态、labletar 显示为红色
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
                LogHelpler.WriteLog("weight() error" + ex.Message);
            }
        }
        #endregion
        #region 标签控制

        /// <summary>
        /// Hides the product panel and resets the weight and quantity inputs. Nulling pm also stops
        /// the scale handler from computing an amount.
        /// </summary>
        private void clearData()
        {
            panelProduct.Visible = false;
            lblProductWeight.Text = "0.000";
            txtQuantity.Text = null;
            txtDeliveryQuantity.Text = null;
            pm = null;
        }

        private void btnTare_Click(object sender, EventArgs e)
        {
            try
            {
                // For "SG" scales a fixed tare is sent through send_tare with "0.1" and its result
                // is ignored. Other scales need the full client, connection, terminal and
                // current-scale chain, and return silently when any link is missing.
                if (AttratiItem.scaleType == "SG")
                {
                    int i = send_tare("0.1"); //固定去皮
                }
                else
                {
                    bool isSuccess = false;

                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return; //不是在wifi状态

                    if (sHelper.m_Client.Terminal == null) return; //终端属性为null 
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return; //连接没有指定称


                    // The button caption doubles as the fixed-tare state flag, so its text must
                    // stay in step with the texts checked here and in btnClearTare_Click.
                    if (btnFixedTare.Text.Equals("取消固定去皮"))
                    {
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {
                            // On success the UI returns to the plain-tare captions and tWeight
                            // keeps the gross weight at that moment. The method returns whether or
                            // not the call succeeded, so the gross-mode step below never runs in
                            // this case.
                            isSuccess = sHelper.TareScale(sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue, true);
                            if (isSuccess)
                            {
                                tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                            }
                            return;
                        }
                    }
                    // Reached when the button is not in the cancel state, or is but the scale is
                    // not in NetWeighing; only a scale in GrossWeighing is tared here.
                    if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.GrossWeighing)
                    {
                        //如果sHelper 目前处于净重模式 那么 就以当前重量做为去皮标准
                        isSuccess = sHelper.TareScale(0, true); //固定去皮
                        if (isSuccess) //tareSuccess
                        {
                            tWeight = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Scale or network exceptions are shown to the operator instead of being logged.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void btnClearTare_Click(object sender, EventArgs e)
        {
            try
            {
                if (AttratiItem.scaleType == "SG")
                {
                    // For "SG" scales the displayed tare is copied into the current-weight label
                    // before send_zero, and then the tare label is zeroed.
                    lblCurrentWeight.Text = lblTaraW.Text;
                    int i = send_zero(); //设置零点 去皮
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
                else
                {
                    if (sHelper == null) return;
                    if (sHelper == null) return;
                    if (sHelper.m_Client == null) return;
                    if (!sHelper.m_Client.IsConnected) return; //不是在wifi状态
                    if (sHelper.m_Client.Terminal == null) return; //终端属性为null 
                    if (sHelper.m_Client.Terminal.CurrentScale == null) return; //连接没有指定称
                    // Clears the scale tare and resets tWeight to 0 so the form and the scale
                    // agree.
                    sHelper.ClearScale();
                    tWeight = 0;
                    lblTaraW.Text = "0.000";
                    // Both branches restore the plain-tare captions only when the button is still
                    // in the fixed state.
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
        #endregion

        #region 完成配送
        private void btnComplete_Click(object sender, EventArgs e)
        {
            try
            {
                // The PTL controller is disconnected before any validation, so even a completion
                // refused below still closes that connection and sets isNotOpen.
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                    AttrClass.isNotOpen = true;
                }

                if (gvData.RowCount <= 0)
                {
                    return;
                }

                // In carry-box mode every line needs a nonzero BOX_ID; a null BOX_ID counts as 0
                // and blocks completion.
                if (cbCarryBox.Checked)
                {
                    int r = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (r > 0)
                    {
                        MessageUtil.ShowMessageBox("有商品未进行整筐称重,不能完成!", "提示信息");
                        return;
                    }
                }
                // Completion is refused while a product is still open in the weighing panel.
                if (panelProduct.Visible && !string.IsNullOrEmpty(lblProductName.Text))
                {
                    MessageUtil.ShowMessageBox("当前正在称重商品：" + lblProductName.Text + ".", "提示信息");
                    return;
                }
                StringBuilder sb = new StringBuilder();

                // Stays an empty string when dimList is null or empty, and that empty body is what
                // gets posted.
                string deliveryCommandHeader = "";

                if (dimList != null && dimList.Count > 0)
                {
                    // The JSON is built by concatenation without escaping, so every inserted value
                    // must already be valid inside a JSON string or number.
                    sb.Append("{\"doc\":");
                    sb.Append("{\"docId\":\"" + this.NewDocId + "\","
                        + "\"scaleId\":\"" + scaleId + "\","
                        + "\"oldDocId\":\"" + OrderHeaderModel.DOC_ID + "\","
                        + "\"loginName\":\"" + UserLoginModel.PARTY_ID + "\","
                        + "\"postingDate\":\"" + label30.Text + "\"}");

                    string itemsStr = "";
                    if (dimList != null && dimList.Count > 0)
                    {
                        sb.Append(",\"item\":[");
                        foreach (DeliveryItemDtlModel dim in dimList)
                        {
                            sb.Append("{");
                            // tareQuantity carries RETURN_QUANTITY and retnQuantity is always 0.
                            sb.Append("\"docId\":\"" + this.NewDocId + "\",\"lineNo\":" + dim.LINE_NO + ",\"productId\":\"" + dim.PRODUCT_ID + "\",\"quantity\":" + dim.QUANTITY + ",\"tareQuantity\":" + dim.RETURN_QUANTITY + ",\"retnQuantity\":0");
                            // When IS_WEIGHT is exactly "N", boxId is always sent as 1; otherwise
                            // it is BOX_ID, or 0 when null. Each item ends with "}," and the last
                            // comma is trimmed below.
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                sb.Append(",\"minorQuantity\":" + dim.MINOR_QUANTITY + ",\"deliveryQuantity\":" + dim.DELIVERY_QUANTITY + ",\"yhQuantity\":" + dim.YH_QUANTITY + ",\"weight\":" + dim.WEIGHT + ",\"boxId\":" + (dim.BOX_ID ?? 0) + ",\"scaleId\":\"" + scaleId + "\",\"syncDate\":\"" + dim.CREATED_DATETIME + "\"},");
                            }
                            else
                            {
                                sb.Append(",\"minorQuantity\":" + dim.MINOR_QUANTITY + ",\"deliveryQuantity\":" + dim.DELIVERY_QUANTITY + ",\"yhQuantity\":" + dim.YH_QUANTITY + ",\"weight\":" + dim.WEIGHT + ",\"boxId\":1" + ",\"scaleId\":\"" + scaleId + "\",\"syncDate\":\"" + dim.CREATED_DATETIME + "\"},");
                            }
                        }
                    }
                    // sb still holds the doc header, so this gives
                    // {"doc":{...},"item":[{...},{...}] with the outer object still open.
                    itemsStr = sb.ToString().TrimEnd(',') + "]";

                    StringBuilder sbBox = new StringBuilder();
                    string boxItem = "";
                    // The box array is added only when dbm has entries; otherwise the "box" key is
                    // left out entirely.
                    if (dbm != null && dbm.Count > 0)
                    {
                        sbBox.Append(",\"box\":[");
                        foreach (DeliveryBoxModel box in dbm)
                        {
                            sbBox.Append("{\"docId\":\"" + this.NewDocId + "\",\"boxId\":" + box.BOX_ID + ",\"weight\":" + box.WEIGHT + ",\"boxWeight\":" + box.BOX_WEIGHT + ",\"scaleId\":\"" + scaleId + "\"},");
                        }
                        boxItem = sbBox.ToString().TrimEnd(',') + "]";
                    }

                    // The closing brace ends the outer object opened by "{\"doc\":".
                    deliveryCommandHeader = (itemsStr + boxItem).ToString() + "}";
                }
                logger.Debug("手动配送完成接口参数信息:" + deliveryCommandHeader.ToString());
                string urlCompleteStr = UrlStr.ToString() + "api/system/factory/delivery/replenish";
                string retStr = RestClient.postHttp(urlCompleteStr, deliveryCommandHeader.ToString());
                JObject objects = (JObject)JsonConvert.DeserializeObject(retStr);
                logger.Debug("手动配送完成接口返回信息:" + retStr);
                // The reply must be a JSON object with "msg" and "code". A missing key makes
                // ToString throw, which the outer catch reports as a generic failure.
                string msg = objects["msg"].ToString();

                // Code "0" means success. NewDocId is saved under System/SDOrderNo in pos.ini
                // before printing and the reset.
                if ("0".Equals(objects["code"].ToString()))
                {
                    IniWrite("System", "SDOrderNo", NewDocId, ".\\pos.ini");
                    btnComplete.Enabled = true;

                    if (objects.Property("data") != null)
                    {
                        //打印
                        JObject onjDate = JsonConvert.DeserializeObject<JObject>((objects["data"]).ToString());
                        // Printing needs a non-empty data object, and then headers and items both
                        // non-empty after printOrderData. A null result from the print DLL is
                        // ignored and only false is reported.
                        if (onjDate != null && onjDate.Count > 0)
                        {
                            printOrderData(objects);
                            if (headers.Count > 0 && items.Count > 0)
                            {
                                object r = null;
                                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items, boxItems }, out r);
                                if (r != null)
                                {
                                    if ((bool)r == false)
                                    {
                                        MessageUtil.ShowMessageBox("打印失败.");
                                    }
                                }
                            }
                        }
                    }
                    // This reset clears the list, grid, store, date and mode labels, the weighing
                    // panel and the cached models, then reloads product page 1.
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }

                    gcData.DataSource = null;
                    lblStoreName.Text = "";
                    label30.Text = "";
                    label7.Text = "";
                    clearData();
                    dmodel = null;
                    dbm = null;
                    psm = null;
                    currentPage = 1;
                    productLoad(currentPage, pageSize);

                    // Unless IS_WEIGHT is "N", the scale is re-tared for the next store and the
                    // carry-box option is re-enabled. ClearScale is called here without the null
                    // checks used in the tare handlers.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (AttratiItem.scaleType == "SG")
                        {
                            int i = send_tare("0.1"); //固定去皮
                            cbCarryBox.Enabled = true;
                        }
                        else
                        {
                            sHelper.ClearScale(); //去皮
                            cbCarryBox.Enabled = true;
                        }
                    }

                    // The customer screen is rebound to the now-empty list and blank plan and
                    // store data.
                    this.deleteTemp();
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        onLineSubCustomerScreen.PlanBindData(null, 0);
                        onLineSubCustomerScreen.StoreData("");
                    }
                    lblBoxDeviationMessage.Text = "";
                    this.deliveryCommandHeaderModel = null;
                    this.deliveryCommandItemModel = null;
                    tWeight = 0;
                }
                else
                {
                    // A reply saying the record already exists is treated as done. The doc number
                    // is saved, print(NewDocId) reprints it, and the same reset as the success
                    // path runs.
                    if (msg.Contains("数据库中已存在该记录"))
                    {
                        IniWrite("System", "SDOrderNo", NewDocId, ".\\pos.ini");
                        print(NewDocId);

                        if (dimList != null)
                        {
                            dimList.Clear();
                        }

                        gcData.DataSource = null;
                        lblStoreName.Text = "";
                        label30.Text = "";
                        label7.Text = "";
                        clearData();
                        dmodel = null;
                        dbm = null;
                        psm = null;
                        currentPage = 1;
                        productLoad(currentPage, pageSize);

                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            if (AttratiItem.scaleType == "SG")
                            {
                                int i = send_tare("0.1"); //固定去皮
                                cbCarryBox.Enabled = true;
                            }
                            else
                            {
                                sHelper.ClearScale(); //去皮
                                cbCarryBox.Enabled = true;
                            }
                        }

                        this.deleteTemp();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(null);
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            onLineSubCustomerScreen.PlanBindData(null, 0);
                            onLineSubCustomerScreen.StoreData("");
                        }
                        lblBoxDeviationMessage.Text = "";
                        this.deliveryCommandHeaderModel = null;
                        this.deliveryCommandItemModel = null;
                        tWeight = 0;
                    }
                    else
                    {
                        // Any other failure keeps all entries and state, so the operator can press
                        // complete again.
                        MessageUtil.ShowMessageBox("单店完成失败，请稍后再试！", "提示信息");
                        logger.Debug("单店完成异常接口：" + msg);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building, posting, parsing or printing are logged and shown as a
                // generic failure.
                logger.Debug("手动单店完成异常:" + ex.Message);
                MessageUtil.ShowMessageBox("手动配送单店完成失败，请稍后再试！", "提示信息");
            }
        }
        #endregion
        
        //写入INI文件
        public void IniWrite(string section, string key, string value, string path)
        {
            // Writes one key through the Win32 WritePrivateProfileString call; its return value is
            // discarded.
            WritePrivateProfileString(section, key, value, path);
        }

    }
}
