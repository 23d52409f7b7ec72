/*
 * Confirms one product line on the automatic delivery form and saves it to the server through
 * saveOrUpdateItem. The handler splits four ways, by scale type ("SG" or the terminal reached
 * through sHelper) and by IS_WEIGHT ("N" means quantities are typed rather than weighed), and each
 * way again by whether pModel, a product added outside the plan, or dcModel, a plan line, is
 * selected. Every path validates unit, delivery price and quantities, builds the JSON body by
 * string concatenation and, on code "0", passes the response to queryYiData before clearing the
 * input; plan lines then reload through data and deliveryData. btnConfirm stays disabled while a
 * request is in flight and is re-enabled on each later return and in the catch.
 */
using System;
using PosCommons.Model.DistributeModel;
using PosCommons.UI;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Net.Sockets;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using NLog;
using DevExpress.XtraGrid.Views.Grid;
using PosCommons.Model;
using IND880.Advance.APIClient;
using MainProject;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using DevExpress.Utils;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        /// <summary>
        /// pModel takes priority: when both pModel and dcModel are set, only the product branch
        /// runs, and when neither is set the click ends without a request.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // On the "SG" path the weight is read from lblProductWeight and stability from the
                // clblStable indicator.
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    // The check accepts only a red clblStable indicator together with a positive
                    // label weight, and it runs before the IS_WEIGHT test, so even typed
                    // confirmation on this path needs a stable positive reading. Non-numeric label
                    // text throws into the catch block.
                    if (clblStable.bColor != Color.Red || Convert.ToDecimal(lblProductWeight.Text.Trim()) <= 0)
                    {
                        MessageDialog.showDialog("提示消息",  MessageDialog.MessageDialogStyle.Warning, "重量必须大于零且必须处于稳定状态");
                        return;
                    }

                    // Weighing mode: IS_WEIGHT null, empty or anything other than "N".
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        #region 确认

                        if (dcModel != null || pModel != null)
                        {
                            // The button is disabled before any validation so a second click
                            // cannot post the same line while this one runs; each early return
                            // below turns it back on.
                            btnConfirm.Enabled = false;
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }

                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();

                            //判断 是否为称管理的称重
                            if (pModel != null)
                            {
                                // A product added outside the plan needs a primary unit and a
                                // delivery price; either one missing stops with a warning and no
                                // request is sent.
                                if (String.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (pModel.DELIVERY_PRICE == null)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                decimal wt = 0;
                                bool success = false;

                                // Products in "WT_kg" take the label weight as their quantity;
                                // other units take txtQuantity through Convert.ToInt32, so text
                                // such as "2.5" throws into the catch instead of parsing.
                                if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    success = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out wt);
                                }
                                else
                                {
                                    success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToInt32(txtQuantity.Text)).ToString(), out wt);
                                }

                                // An empty, unparsable or non-positive quantity returns silently,
                                // with only the button re-enabled.
                                if (!success || wt <= 0)
                                {
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                // The bag count must be above 0 and at most 9999; empty or
                                // non-numeric text throws in Convert.ToDecimal and ends in the
                                // catch.
                                if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                // The typed quantity is capped at 9999 whatever the unit, even
                                // when the label weight was used as the quantity.
                                if (!string.IsNullOrEmpty(txtQuantity.Text))
                                {
                                    if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }

                                // Tare for weighed goods is a share of the weight: 5.000 kg with
                                // TARE 0.02 gives 0.100. For counted goods it is bags times TARE:
                                // 3 bags with TARE 0.015 gives 0.045. Both round to three
                                // decimals, and the per-bag case needs whole-number bag text,
                                // because Convert.ToInt32 throws on "2.5".
                                decimal tareQuantity = 0;
                                //计算剔除皮重之后的重量
                                if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    if (pModel.TARE == 0) tareQuantity = 0;
                                    else
                                        tareQuantity = Math.Round(Convert.ToDecimal(wt * pModel.TARE), 3);
                                }
                                else
                                {
                                    if (pModel.TARE == 0) tareQuantity = 0;
                                    else
                                        tareQuantity = Math.Round(Convert.ToDecimal(((Convert.ToInt32(((TextEdit)this.txtDeliveryQuantity).Text))) * pModel.TARE), 3);
                                }

                                // The quantity sent is net of tare: 5.000 minus 0.100 leaves 4.900
                                // in the weighed example.
                                wt = Convert.ToDecimal(wt) - tareQuantity;

                                StringBuilder sb = new StringBuilder();
                                // lineNo 9999 and yhQuantity 0 mark the line as added outside the
                                // plan; weight is the lblProductWeight value before tare, and
                                // boxId is the current maxBox.
                                sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":9999" + ",\"productId\":\"" + pModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString() + ",\"tareQuantity\":" + tareQuantity.ToString() + ",\"retnQuantity\":0");
                                sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":" + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                    + ",\"yhQuantity\":0,\"weight\":" + (Convert.ToDecimal(lblProductWeight.Text)).ToString()
                                    + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                string aerrorMsg = ajdsonData["msg"].ToString();
                                // Code "0" means saved: the response goes to queryYiData, the
                                // panel is hidden, the inputs cleared and the shortage button
                                // enabled; any other code shows the server's msg and returns.
                                if ("0".Equals(ajdsonData["code"].ToString()))
                                {
                                    queryYiData(ajdsonData);
                                    panelProduct.Visible = false;
                                    clearData();
                                    btnWeightShortage.Enabled = true;
                                }
                                else
                                {
                                    MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                // The customer screen's product panel is cleared only after a
                                // successful save.
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                }
                            }

                            else
                            {
                                // A plan line checks SALE_UNIT, not PRIMARY_UNIT, both for
                                // presence and for choosing between label weight and typed
                                // quantity.
                                if (dcModel != null)
                                {
                                    if (String.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (dcModel.DELIVERY_PRICE == null)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    decimal wt = 0;
                                    bool success = false;

                                    if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                    {
                                        success = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out wt);
                                    }
                                    else
                                    {
                                        // As in the product branch, a non-weighed sale unit parses
                                        // txtQuantity through Convert.ToInt32, so fractional text
                                        // throws into the catch.
                                        success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToInt32(txtQuantity.Text)).ToString(), out wt);
                                    }

                                    if (!success || wt <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }

                                    // The tare rule here keys on dcModel.PRIMARY_UNIT while the
                                    // quantity source above keyed on SALE_UNIT, so for a line
                                    // whose two units differ the quantity can come from the scale
                                    // while the tare is computed per bag, or the other way round.
                                    decimal tareQuantity = 0;
                                    //计算剔除皮重之后的重量
                                    if (!string.IsNullOrEmpty(dcModel.PRIMARY_UNIT) && dcModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        if (dcModel.TARE == 0) tareQuantity = 0;
                                        else
                                            tareQuantity = Math.Round(Convert.ToDecimal(wt * dcModel.TARE), 3);
                                    }
                                    else
                                    {
                                        if (dcModel.TARE == 0) tareQuantity = 0;
                                        else
                                            tareQuantity = Math.Round(Convert.ToDecimal(((Convert.ToInt32(((TextEdit)this.txtDeliveryQuantity).Text))) * dcModel.TARE), 3);
                                    }

                                    wt = Convert.ToDecimal(wt) - tareQuantity;

                                    StringBuilder sb = new StringBuilder();
                                    // Plan lines send their own LINE_NO and YH_QUANTITY in place
                                    // of 9999 and 0; the remaining fields match the product
                                    // branch.
                                    sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":" + dcModel.LINE_NO.ToString()
                                        + ",\"productId\":\"" + dcModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString()
                                        + ",\"tareQuantity\":" + tareQuantity.ToString() + ",\"retnQuantity\":0");
                                        
                                    sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":"
                                        + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                        + ",\"yhQuantity\":" + dcModel.YH_QUANTITY.ToString()
                                        + ",\"weight\":" + (Convert.ToDecimal(lblProductWeight.Text)).ToString()
                                        + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                    string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                    string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                    JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                    string aerrorMsg = ajdsonData["msg"].ToString();
                                    if ("0".Equals(ajdsonData["code"].ToString()))
                                    {
                                        // A saved plan line reloads through data and deliveryData
                                        // after clearData instead of hiding the panel as the
                                        // product branch does, so the next plan line can be
                                        // offered.
                                        queryYiData(ajdsonData);
                                        clearData();
                                        data();
                                        deliveryData();
                                    }
                                    else
                                    {
                                        MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }
                                
                            }

                            // send_tare runs only on the "SG" weighing path and only after a
                            // successful save, since each failure above has already returned.
                            send_tare("0.1");

                              btnConfirm.Enabled = true;
                              // Rebinding to dimList and focusing the last row brings the newest
                              // detail line into view.
                              gcData.DataSource = dimList;
                              gcData.RefreshDataSource();
                              gvData.FocusedRowHandle = gvData.RowCount - 1;

                              //确认之后自动取消固定皮重
                              if (btnFixedTare.Text.Equals("取消固定去皮"))
                              {
                                  // Fixed tare lasts for one confirmation: once a line is saved
                                  // the button caption and tare labels go back to normal tare.
                                  btnFixedTare.Text = "固定去皮";
                                  lblTare.Text = "皮重";

                                  lblTare.ForeColor = System.Drawing.Color.Black;
                                  label3.Text = "皮量(KG):";
                                  label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                              }
                              //确认之后滚动至下一条数据
                              if (gvDataPlan.RowCount > 0)
                              {
                                  // Once the focused plan row is past 8, the grid scrolls so that
                                  // row sits eighth from the top: focus 12 gives TopRowIndex 5,
                                  // and focus 8 or less leaves the scroll alone.
                                  if (gvDataPlan.FocusedRowHandle > 8)
                                      gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                              }
                            

                        }
                        #endregion
                        
                    }
                    else
                    {
                        #region 确认

                        // Typed confirmation on the "SG" path: the quantity comes from
                        // txtQuantity, and tare and weight are both sent as 0.
                        if (dcModel != null || pModel != null)
                        {
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }

                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();

                            // Here the button is disabled after dimList is prepared, still before
                            // any validation or request.
                            btnConfirm.Enabled = false;


                            //判断 是否为称管理的称重
                            if (pModel != null)
                            {
                                // The unit and delivery price checks match weighing mode even
                                // though no weight is used.
                                if (String.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (pModel.DELIVERY_PRICE == null)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                decimal wt = 0;
                                bool success = false;

                                // txtQuantity is parsed directly as a decimal here, so fractional
                                // quantities such as 2.5 are accepted, unlike the Convert.ToInt32
                                // route in weighing mode.
                                success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out wt);


                                if (!success || wt <= 0)
                                {
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                // The bag count range and the 9999 cap on the typed quantity are
                                // checked as in weighing mode.
                                if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (!string.IsNullOrEmpty(txtQuantity.Text))
                                {
                                    if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }

                                StringBuilder sb = new StringBuilder();
                                // tareQuantity and weight are fixed at 0, so quantity is the typed
                                // value unchanged: typing 12 sends quantity 12.
                                sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":9999" + ",\"productId\":\"" + pModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString() + ",\"tareQuantity\":0,\"retnQuantity\":0");
                                sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":" + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                    + ",\"yhQuantity\":0,\"weight\":0"
                                    + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                string aerrorMsg = ajdsonData["msg"].ToString();
                                // Success handling matches weighing mode: queryYiData, hidden
                                // panel, cleared input and enabled shortage button.
                                if ("0".Equals(ajdsonData["code"].ToString()))
                                {
                                    queryYiData(ajdsonData);
                                    panelProduct.Visible = false;
                                    clearData();
                                    btnWeightShortage.Enabled = true;
                                }
                                else
                                {
                                    MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                }
                            }
                            else
                            {
                                // A plan line in typed mode checks SALE_UNIT and delivery price,
                                // then reads its quantity straight from txtQuantity whatever the
                                // unit.
                                if (dcModel != null)
                                {
                                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (dcModel.DELIVERY_PRICE == null)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    decimal wt = 0;
                                    bool success = false;

                                    success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text, out wt);


                                    // As above, an empty or non-positive typed quantity returns
                                    // without any message.
                                    if (!success || wt <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }

                                    StringBuilder sb = new StringBuilder();
                                    // The plan line's LINE_NO and YH_QUANTITY are sent with zero
                                    // tare and zero weight.
                                    sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":" + dcModel.LINE_NO.ToString()
                                        + ",\"productId\":\"" + dcModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString()
                                        + ",\"tareQuantity\":0,\"retnQuantity\":0");

                                    sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":"
                                        + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                        + ",\"yhQuantity\":" + dcModel.YH_QUANTITY.ToString()
                                        + ",\"weight\":0,\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                    string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                    string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                    JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                    string aerrorMsg = ajdsonData["msg"].ToString();
                                    if ("0".Equals(ajdsonData["code"].ToString()))
                                    {
                                        // A saved plan line again reloads through data and
                                        // deliveryData so the next line can be shown.
                                        queryYiData(ajdsonData);
                                        clearData();
                                        data();
                                        deliveryData();
                                    }
                                    else
                                    {
                                        MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }
                                
                            }

                            // No tare command follows a typed confirmation; the grid is simply
                            // rebound to dimList and focused on its last row.
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            gvData.FocusedRowHandle = gvData.RowCount - 1;
                            btnConfirm.Enabled = true;

                            //确认之后自动取消固定皮重
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                // The one-shot fixed tare is switched back here as well, although
                                // nothing in this path weighs.
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";

                                lblTare.ForeColor = System.Drawing.Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }

                            //确认之后滚动至下一条数据
                            if (gvDataPlan.RowCount > 0)
                            {
                                // Same scrolling rule as in weighing mode: a focused plan row
                                // above 8 becomes the eighth visible row.
                                if (gvDataPlan.FocusedRowHandle > 8)
                                    gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                            }
                        }

                        #endregion
                    }
                }


                else
                {
                    // Terminal path in weighing mode: the weight comes from the scale behind
                    // sHelper instead of the "SG" label checks.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        #region 确认

                        // A hidden product panel ends the click at once; the button has not been
                        // disabled yet, so nothing needs restoring.
                        if (!panelProduct.Visible)
                            return;

                        //设备可用,获取重量
                        if (sHelper == null) return;

                        // Each link from sHelper to the current scale must exist and the client
                        // must be connected; any gap returns silently without a message.
                        if (sHelper.m_Client == null) return;

                        if (!sHelper.m_Client.IsConnected) return;

                        if (sHelper.m_Client.Terminal == null) return;

                        // The stability test that follows also fails silently: an unstable reading
                        // leaves the form exactly as it was.
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                        //重量稳定的情况下才进行操作
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {

                            if (dcModel != null || pModel != null)
                            {
                                // Only a stable reading with a selected product or plan line
                                // disables the button and goes on to validation.
                                btnConfirm.Enabled = false;
                                if (dimList == null)
                                {
                                    dimList = new List<DeliveryItemDtlModel>();
                                }

                                DeliveryItemDtlModel model = new DeliveryItemDtlModel();

                                // wt holds the gross reading taken after the save and used to tare
                                // the scale for the next item.
                                double wt;

                                //判断 是否为称管理的称重
                                if (pModel != null)
                                {
                                    // Unit and delivery price checks match the "SG" path.
                                    if (String.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (pModel.DELIVERY_PRICE == null)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    decimal wt1 = 0;
                                    bool success = false;

                                    // A "WT_kg" product takes lblProductWeight as its quantity
                                    // here too, not the terminal value; other units go through
                                    // Convert.ToInt32 on txtQuantity.
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        success = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out wt1);
                                    }
                                    else
                                    {
                                        success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToInt32(txtQuantity.Text)).ToString(), out wt1);
                                    }

                                    // An empty or non-positive quantity returns silently with the
                                    // button re-enabled.
                                    if (!success || wt1 <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }

                                    // Tare follows the same rule as on the "SG" path: a share of
                                    // the weight for "WT_kg", otherwise bag count times TARE,
                                    // rounded to three decimals.
                                    decimal tareQuantity = 0;
                                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                                    {
                                        if (pModel.TARE == 0) tareQuantity = 0;
                                        else
                                            tareQuantity = Math.Round(Convert.ToDecimal(wt1 * pModel.TARE), 3);
                                    }
                                    else
                                    {
                                        if (pModel.TARE == 0) tareQuantity = 0;
                                        else
                                            tareQuantity = Math.Round(Convert.ToDecimal(((Convert.ToInt32(((TextEdit)this.txtDeliveryQuantity).Text))) * pModel.TARE), 3);
                                    }


                                    wt1 = Convert.ToDecimal(wt1) - tareQuantity;

                                    StringBuilder sb = new StringBuilder();
                                    // A product added outside the plan is sent on this path with
                                    // weight 0 and the form's minquantity, unlike the "SG" path,
                                    // which sends the label weight.
                                    sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":9999" + ",\"productId\":\"" + pModel.PRODUCT_ID + "\",\"quantity\":" + wt1.ToString() + ",\"tareQuantity\":" + tareQuantity.ToString() + ",\"retnQuantity\":0");
                                    sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":" + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                        + ",\"yhQuantity\":0,\"weight\":0"
                                        + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                    string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                    string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                    JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                    string aerrorMsg = ajdsonData["msg"].ToString();
                                    // On success the product panel is hidden, the input cleared
                                    // and the shortage button enabled; a failure shows the
                                    // server's msg and returns.
                                    if ("0".Equals(ajdsonData["code"].ToString()))
                                    {
                                        queryYiData(ajdsonData);
                                        panelProduct.Visible = false;
                                        clearData();
                                        btnWeightShortage.Enabled = true;
                                    }
                                    else
                                    {
                                        MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (onLineSubCustomerScreen != null)
                                    {
                                        onLineSubCustomerScreen.ShowPorductPanl(null);
                                    }
                                }
                                else
                                {
                                    // The plan-line branch uses SALE_UNIT for the presence check
                                    // and for choosing the quantity source, as on the "SG" path.
                                    if (dcModel != null)
                                    {
                                        if (String.IsNullOrEmpty(dcModel.SALE_UNIT))
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }

                                        if (dcModel.DELIVERY_PRICE == null)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }

                                        decimal wt1 = 0;
                                        bool success = false;

                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            success = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out wt1);
                                        }
                                        else
                                        {
                                            success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToInt32(txtQuantity.Text)).ToString(), out wt1);
                                        }

                                        // Same silent return for a missing or non-positive
                                        // quantity.
                                        if (!success || wt1 <= 0)
                                        {
                                            btnConfirm.Enabled = true;
                                            return;
                                        }

                                        if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }

                                        if (!string.IsNullOrEmpty(txtQuantity.Text))
                                        {
                                            if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                            {
                                                PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                                btnConfirm.Enabled = true;
                                                return;
                                            }
                                        }

                                        decimal tareQuantity = 0;
                                        // Tare again keys on PRIMARY_UNIT rather than the
                                        // SALE_UNIT used for the quantity source.
                                        if (!string.IsNullOrEmpty(dcModel.PRIMARY_UNIT) && dcModel.PRIMARY_UNIT.Equals("WT_kg"))
                                        {
                                            if (dcModel.TARE == 0) tareQuantity = 0;
                                            else
                                                tareQuantity = Math.Round(Convert.ToDecimal(wt1 * dcModel.TARE), 3);
                                        }
                                        else
                                        {
                                            if (dcModel.TARE == 0) tareQuantity = 0;
                                            else
                                                tareQuantity = Math.Round(Convert.ToDecimal(((Convert.ToInt32(((TextEdit)this.txtDeliveryQuantity).Text))) * dcModel.TARE), 3);
                                        }


                                        //计算剔除皮重之后的重量
                                        wt1 = Convert.ToDecimal(wt1) - tareQuantity;

                                        StringBuilder sbb = new StringBuilder();
                                        // Plan lines on this path send dcModel.MINOR_QUANTITY
                                        // instead of minquantity, and the terminal's net weight as
                                        // weight.
                                        sbb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":" + dcModel.LINE_NO.ToString() + ",\"productId\":\"" + dcModel.PRODUCT_ID + "\",\"quantity\":" + wt1.ToString() + ",\"tareQuantity\":" + tareQuantity.ToString() + ",\"retnQuantity\":0");
                                        sbb.Append(",\"minorQuantity\":" + dcModel.MINOR_QUANTITY.ToString() + ",\"deliveryQuantity\":" + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                            + ",\"yhQuantity\":" + dcModel.YH_QUANTITY.ToString()
                                            + ",\"weight\":" + ((decimal)sHelper.m_Client.Terminal.CurrentScale.NetWeight.WeightValue).ToString()
                                            + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                        string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                        string alistResult = MainProject.RestClient.postHttp(aUrl, sbb.ToString());
                                        JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                        string aerrorMsg = ajdsonData["msg"].ToString();
                                        // A saved plan line clears the input and reloads through
                                        // data and deliveryData before the re-tare below.
                                        if ("0".Equals(ajdsonData["code"].ToString()))
                                        {
                                            queryYiData(ajdsonData);
                                            clearData();
                                            data();
                                            deliveryData();
                                        }
                                        else
                                        {
                                            MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }
                                    
                                }

                                // When noCanle reads "继续配送" the handler stops right after the
                                // save: the scale is not re-tared, the grid is not refreshed and
                                // fixed tare is left as it was.
                                if (noCanle.ToString() == "继续配送")
                                {
                                    btnConfirm.Enabled = true;
                                    return;
                                }
                                // The gross reading is read again after the save and passed to
                                // sHelper.TareScale together with true.
                                wt = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                sHelper.TareScale(wt, true);

                                // The grid is rebound to dimList and focused on its last row once
                                // the tare step has run.
                                gcData.DataSource = dimList;
                                gcData.RefreshDataSource();
                                gvData.FocusedRowHandle = gvData.RowCount - 1;
                                btnConfirm.Enabled = true;

                                //确认之后自动取消固定皮重
                                if (btnFixedTare.Text.Equals("取消固定去皮"))
                                {
                                    // Fixed tare is switched off after each saved line, as on the
                                    // other paths.
                                    btnFixedTare.Text = "固定去皮";
                                    lblTare.Text = "皮重";

                                    lblTare.ForeColor = System.Drawing.Color.Black;
                                    label3.Text = "皮量(KG):";
                                    label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                                }

                                //确认之后滚动至下一条数据
                                if (gvDataPlan.RowCount > 0)
                                {
                                    // Same scrolling rule: a focused plan row above 8 is shown
                                    // eighth from the top.
                                    if (gvDataPlan.FocusedRowHandle > 8)
                                        gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Typed confirmation on the terminal path: the scale is not read, tare and
                        // weight are sent as 0.
                        if (dcModel != null || pModel != null)
                        {
                            if (dimList == null)
                            {
                                dimList = new List<DeliveryItemDtlModel>();
                            }

                            DeliveryItemDtlModel model = new DeliveryItemDtlModel();

                            // The button is disabled after dimList is prepared and before
                            // validation.
                            btnConfirm.Enabled = false;

                            //判断 是否为称管理的称重
                            if (pModel != null)
                            {
                                if (String.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (pModel.DELIVERY_PRICE == null)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                decimal wt = 0;
                                bool success = false;

                                // The TextEdit cast reads the same Text value as elsewhere; the
                                // quantity is parsed directly as a decimal, so fractions are
                                // accepted.
                                success = decimal.TryParse(string.IsNullOrEmpty(((TextEdit)this.txtQuantity).Text) ? "0" : (((TextEdit)this.txtQuantity).Text), out wt);
                                

                                // An empty, unparsable or non-positive quantity returns silently.
                                if (!success || wt <= 0)
                                {
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                {
                                    PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }

                                if (!string.IsNullOrEmpty(txtQuantity.Text))
                                {
                                    if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }

                                StringBuilder sb = new StringBuilder();
                                // Products added outside the plan go out with lineNo 9999, zero
                                // tare, zero yhQuantity and zero weight.
                                sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":9999" + ",\"productId\":\"" + pModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString() + ",\"tareQuantity\":0,\"retnQuantity\":0");
                                sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":" + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                    + ",\"yhQuantity\":0,\"weight\":0"
                                    + ",\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                string aerrorMsg = ajdsonData["msg"].ToString();
                                // Success hides the panel, clears the input and enables the
                                // shortage button; any other code shows msg and returns.
                                if ("0".Equals(ajdsonData["code"].ToString()))
                                {
                                    queryYiData(ajdsonData);
                                    panelProduct.Visible = false;
                                    clearData();
                                    btnWeightShortage.Enabled = true;
                                }
                                else
                                {
                                    MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                    btnConfirm.Enabled = true;
                                    return;
                                }


                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                }

                                
                            }
                            else
                            {
                                // The plan-line branch checks SALE_UNIT and delivery price before
                                // reading the quantity.
                                if (dcModel != null)
                                {
                                    if (String.IsNullOrEmpty(dcModel.SALE_UNIT))
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (dcModel.DELIVERY_PRICE == null)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("商品未设置配送价格，建议点击缺货！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    decimal wt = 0;
                                    bool success = false;
                                    // Inside this branch IS_WEIGHT is already "N", so the first
                                    // case is the one taken: the typed text goes through
                                    // Convert.ToDecimal, which accepts fractions but throws into
                                    // the catch on non-numeric text.
                                    if (PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                    {
                                        success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToDecimal(txtQuantity.Text)).ToString(), out wt);
                                    }
                                    else
                                    {
                                        // The other case picks label weight for "WT_kg" and
                                        // Convert.ToInt32 on txtQuantity for other units, as in
                                        // weighing mode.
                                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                                        {
                                            success = decimal.TryParse(string.IsNullOrEmpty(lblProductWeight.Text) ? "0" : lblProductWeight.Text, out wt);
                                        }
                                        else
                                        {
                                            success = decimal.TryParse(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : (Convert.ToInt32(txtQuantity.Text)).ToString(), out wt);
                                        }
                                    }

                                    // A non-positive quantity returns silently with the button
                                    // re-enabled.
                                    if (!success || wt <= 0)
                                    {
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (Convert.ToDecimal(txtDeliveryQuantity.Text) <= 0 || Convert.ToDecimal(txtDeliveryQuantity.Text) > 9999)
                                    {
                                        PosCommons.UI.MessageUtil.ShowMessageBox("袋数/只数范围为1-9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }

                                    if (!string.IsNullOrEmpty(txtQuantity.Text))
                                    {
                                        if (Convert.ToDecimal(txtQuantity.Text) > 9999)
                                        {
                                            PosCommons.UI.MessageUtil.ShowMessageBox("数量/重量小于9999，请重新输入！", "提示信息", MsgBoxType.Warning, 0);
                                            btnConfirm.Enabled = true;
                                            return;
                                        }
                                    }

                                    StringBuilder sb = new StringBuilder();
                                    // The plan line's LINE_NO and YH_QUANTITY are sent with zero
                                    // tare and zero weight.
                                    sb.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"lineNo\":" + dcModel.LINE_NO.ToString()
                                        + ",\"productId\":\"" + dcModel.PRODUCT_ID + "\",\"quantity\":" + wt.ToString()
                                        + ",\"tareQuantity\":0,\"retnQuantity\":0");

                                    sb.Append(",\"minorQuantity\":" + minquantity.ToString() + ",\"deliveryQuantity\":"
                                        + (Convert.ToDecimal(txtDeliveryQuantity.Text)).ToString()
                                        + ",\"yhQuantity\":" + dcModel.YH_QUANTITY.ToString()
                                        + ",\"weight\":0,\"boxId\":" + maxBox.ToString() + ",\"scaleId\":\"" + scaleId + "\"}");

                                    string aUrl = urlNet.ToString() + "api/system/factory/delivery/saveOrUpdateItem";
                                    string alistResult = MainProject.RestClient.postHttp(aUrl, sb.ToString());
                                    JObject ajdsonData = (JObject)JsonConvert.DeserializeObject(alistResult);
                                    string aerrorMsg = ajdsonData["msg"].ToString();
                                    // On success the input is cleared and the plan reloaded
                                    // through data and deliveryData; a failure shows the server's
                                    // msg and returns.
                                    if ("0".Equals(ajdsonData["code"].ToString()))
                                    {
                                        queryYiData(ajdsonData);
                                        clearData();
                                        data();
                                        deliveryData();
                                    }
                                    else
                                    {
                                        MessageUtil.ShowMessageBox(aerrorMsg, "提示信息", MsgBoxType.Error, 0);
                                        btnConfirm.Enabled = true;
                                        return;
                                    }
                                }
                                
                            }


                            // No tare step follows a typed confirmation here; the grid is rebound
                            // and focused on its last row.
                            gcData.DataSource = dimList;
                            gcData.RefreshDataSource();
                            gvData.FocusedRowHandle = gvData.RowCount - 1;
                            btnConfirm.Enabled = true;

                            //确认之后自动取消固定皮重
                            if (btnFixedTare.Text.Equals("取消固定去皮"))
                            {
                                // The one-shot fixed tare is reset as on every other path.
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";

                                lblTare.ForeColor = System.Drawing.Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }

                            //确认之后滚动至下一条数据
                            if (gvDataPlan.RowCount > 0)
                            {
                                // Same scrolling rule: a focused plan row above 8 becomes the
                                // eighth visible row.
                                if (gvDataPlan.FocusedRowHandle > 8)
                                    gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                            }

                        }

                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception lands here, including Convert failures on text boxes or labels, an
                // unreadable server reply or a missing msg or code key; it is logged, the button
                // re-enabled and a generic failure shown.
                logger.Error("确定异常:" + ex.Message);
                btnConfirm.Enabled = true;
                PosCommons.UI.MessageUtil.ShowMessageBox("提交失败，请稍后再试！", "提示信息", MsgBoxType.Warning, 0);
            }
        }



    }
}
