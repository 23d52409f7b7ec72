/*
 * Handles the delivery form's whole-box weighing, the start/stop toggle for automatic delivery,
 * voiding of the store's requisition and the shading of boxed lines, plus two helpers that push
 * data to the pick-to-light API. btnWeight_Click closes a box: it takes every detail line in
 * dimList not yet tied to a box, compares the measured box weight with the sum of those lines plus
 * the tare held in tWeight, stamps the lines with the next box number and appends the box to dbm.
 * The start button's own Text is the running flag; btnStartDelivery_Click flips it between the
 * start and stop captions, and the other handlers reset it. The form-level fields dimList, dbm,
 * tWeight, commandItems, sdcModel and msg are shared across these handlers.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IND880.Advance.APIClient.APIServiceReference;
using SPMES_PTL = MES.WMS.Common.SPMES_PTL_API.SPMES_PTL;
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PosCommons;

namespace ManualDistribute
{
    /// <summary>
    /// 要货单自动配送
    /// </summary>
    public partial class OnLineAutoDelivery : Form
    {
        #region 按钮事件 btnWeight 整筐称重


        /// <summary>
        /// Closes the current box on one of two scale paths: the "SG" path reads the gross weight
        /// from lblProductWeight, any other scale type reads it from the connected terminal through
        /// sHelper and needs a stable reading first. Any exception, such as non-numeric label text
        /// or a missing scale object, ends in the catch block with a message rather than escaping
        /// the handler.
        /// </summary>
        private void btnWeight_Click(object sender, EventArgs e)
        {
            try
            {
                // An IS_WEIGHT of "N" marks non-weighing operation, where whole-box weighing does
                // nothing; a null or empty value counts as weighing.
                if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT))
                {
                    if (UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        return;
                    }
                }
                if (AttratiItem.scaleType == "SG")
                {
                    if (gvData.RowCount > 0)
                    {
                        // Lines with a null or zero BOX_ID are the ones still waiting to be boxed;
                        // with none of them there is nothing to close.
                        if (dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0) <= 0) { MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", 5); return; }
                        if(dbm == null) { dbm = new List<DeliveryBoxModel>(); }
                        // send_zero runs before the fixed-tare check below, so it has already been
                        // called even when that check makes the handler return.
                        send_zero();
                        int boxId = 0;
                        // Box numbers continue from the last box in dbm: an empty list gives 1, a
                        // last box with BOX_ID 3 gives 4, and a last box whose BOX_ID is null
                        // gives 1.
                        if (dbm == null || dbm.Count <= 0) { boxId = 1; }
                        else {  boxId = (Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID ?? 0) + 1); }
                        // A zero box_deviation is filled from the login's fixed tare WEIGHT; a
                        // null or negative WEIGHT stops the weighing with a request to have it
                        // configured. A WEIGHT of exactly 0 is accepted and leaves box_deviation
                        // at 0, so the same check repeats on the next box.
                        if (BoxWeight.box_deviation == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", 5);
                                return;
                            }
                            else
                            {
                                BoxWeight.box_deviation = UserLoginModel.WEIGHT ?? 0;
                            }
                        }
                        lblBoxDeviationMessage.Text = "";
                            // The box records the measured gross weight and the tare currently
                            // held in tWeight; CARRY_BOX is "Y" only while the carry-box checkbox
                            // is ticked.
                            DeliveryBoxModel bModel = new DeliveryBoxModel()
                            {
                                BOX_ID = boxId,
                                WEIGHT = Convert.ToDecimal(lblProductWeight.Text),
                                BOX_WEIGHT = tWeight,
                                CARRY_BOX = cbCarryBox.Checked ? "Y" : "N",
                                PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID
                            };
                            // Subtracting the weights of all unboxed lines leaves what the scale
                            // says the empty box itself weighs.
                            decimal bWeight =bModel.WEIGHT.GetValueOrDefault() - dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());
                            // Worked example: gross 12.5, unboxed lines summing to 10.2 and
                            // tWeight 2.0 give bWeight 2.3 and a deviation of 0.3 kg; with
                            // maxWcWeight 0.2 the warning below fires, with 0.5 it does not.
                            decimal bopitionloss = bWeight - bModel.BOX_WEIGHT.GetValueOrDefault();
                            DeliveryItemDtlModel ddtlModel = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();

                            // Exceeding the allowed deviation only warns on the form and the
                            // customer screen; the box is still recorded and the lines still
                            // stamped.
                            if (Math.Abs(bopitionloss) > Convert.ToDecimal(maxWcWeight))
                            {//计算筐内商品重量和皮重设置误差
                                lblBoxDeviationMessage.Text = "第" + boxId.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + bopitionloss.ToString() + "公斤]";
                                if (onLineSubCustomerScreen != null) { onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐"); }
                            }

                            foreach (var item in dimList)
                            {
                                // Only lines whose BOX_ID is null receive the new box number; the
                                // grid is refreshed after each stamp so gvData_CustomDrawCell
                                // repaints them green.
                                if (item.BOX_ID == null) { item.BOX_ID = boxId; gcData.RefreshDataSource(); }
                            }
                            // Appending the box makes it the last entry the next box number is
                            // computed from, and clearing tWeight keeps this box's tare from
                            // carrying over.
                            dbm.Add(bModel);
                            tWeight = 0;
                            saveProduct();
                        // The tare is cleared through the button's own handler, called with a null
                        // sender and arguments.
                        btnClearTare_Click(null, null);
                            panelProduct.Visible = false;
                            lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";
                            if (onLineSubCustomerScreen != null)
                            {
                                onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                            if (commandItems != null && commandItems.Count > 0)
                            {
                                // When no command item is left with SIGN false, every planned item
                                // is done, so automatic delivery is switched back to its idle
                                // caption and colour and the product panel is hidden here and on
                                // the customer screen.
                                int tmp = commandItems.Count(p => p.SIGN == false);
                                if (tmp <= 0) { btnStartDelivery.Text = "开始自动配送"; btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128); btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128); panelProduct.Visible = false; if (onLineSubCustomerScreen != null) { onLineSubCustomerScreen.ShowPorductPanl(null); } }
                            }
                    }
                    else { MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", 5);return; }

                }
                else
                {
                    // On the terminal path an empty grid simply does nothing, with no message,
                    // unlike the "SG" path above.
                    if (gvData.RowCount > 0)
                    {
                        int spCount = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                        if (spCount <= 0) { MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", 5); return; }
                        if (dbm == null) { dbm = new List<DeliveryBoxModel>(); }
                        // The terminal reading must be stable; an unstable reading falls to the
                        // else branch below, which shows the same no-product message as an empty
                        // selection.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            // ClearScale is called before the fixed-tare check, so it has already
                            // run even if that check returns.
                            sHelper.ClearScale();
                            int boxId = 0;
                            if (dbm == null || dbm.Count <= 0) { boxId = 1; }
                            else {  boxId = (Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID ?? 0) + 1); }

                            if (BoxWeight.box_deviation == 0)
                            {
                                if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", 5);
                                    return;
                                }
                                else
                                {
                                    BoxWeight.box_deviation = UserLoginModel.WEIGHT ?? 0;
                                }
                            }
                            lblBoxDeviationMessage.Text = "";
                                // The gross value is read from the terminal as a double and cast
                                // to decimal before it enters the deviation arithmetic.
                                DeliveryBoxModel bModel = new DeliveryBoxModel()
                                {
                                    BOX_ID = boxId,
                                    WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue,
                                    BOX_WEIGHT = tWeight,
                                    CARRY_BOX = cbCarryBox.Checked ? "Y" : "N",
                                    PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID
                                };
                                decimal bWeight = bModel.WEIGHT.GetValueOrDefault() - dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());

                                decimal bopitionloss = bWeight - bModel.BOX_WEIGHT.GetValueOrDefault();
                                DeliveryItemDtlModel ddtlModel = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                            // The log entry records gross, unboxed line sum, tare, deviation,
                            // configured box weight and tolerance, enough to recompute the
                            // deviation check afterwards.
                            logger.Info("整框称重获取称台重量:" + bModel.WEIGHT .ToString()  + "已称重重量总和:" + dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault()).ToString() + "去皮筐重:" + bModel.BOX_WEIGHT.ToString() + "误差:" + bopitionloss.ToString() + "设置筐重:" + BoxWeight.box_deviation.ToString() + "误差范围:" + maxWcWeight);
                            if (Math.Abs(bopitionloss) > Convert.ToDecimal(maxWcWeight))
                                {
                                    lblBoxDeviationMessage.Text = "第" + boxId.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + bopitionloss.ToString() + "公斤]";
                                    if (onLineSubCustomerScreen != null) { onLineSubCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐"); }
                                }
                                foreach (var item in dimList)
                                {
                                    if (item.BOX_ID == null) { item.BOX_ID = boxId; gcData.RefreshDataSource(); }
                                }
                                dbm.Add(bModel);
                                tWeight = 0;
                                    // On the terminal path deleteTemp runs before saveProduct; the
                                    // "SG" path saves without it.
                                    deleteTemp();
                                    saveProduct();
                                btnClearTare_Click(null, null);
                                panelProduct.Visible = false;
                                lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                                if (commandItems != null && commandItems.Count > 0)
                                {
                                    int tmp = commandItems.Count(p => p.SIGN == false);
                                    if (tmp <= 0) { btnStartDelivery.Text = "开始自动配送"; btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128); btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128); panelProduct.Visible = false; if (onLineSubCustomerScreen != null) { onLineSubCustomerScreen.ShowPorductPanl(null); } }
                                }
                        }
                        else { MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", 5); return; }
                    }
                }
            }
            catch (Exception ex)
            {
                btnWeight.Enabled = true;
                MessageUtil.ShowMessageBox("整框称重失败，请稍后再试！", "提示信息", 5);
                // Failures are logged at Debug level with the exception message only.
                logger.Debug("整框称重异常：" + ex.Message);
            }
        }

        #endregion

        #region 绿灯

        /// <summary>
        /// Sends one box number to the pick-to-light display through
        /// SPMES_PTL_ListDspDigit5OneCell; the parameter is typed object so the method fits
        /// single-argument callback signatures. ParObject must not be null, because ToString is
        /// called on it; an empty string is logged as the last one and still sent. The API writes
        /// its reply into the shared msg field, which is then logged.
        /// </summary>
        private void SendNext(Object ParObject)
        {
            string sn = ParObject.ToString();
            if (!string.IsNullOrEmpty(sn))
            { LogHelpler.WriteLog("AutoDeliveryForm 起始框编号" + sn); }
            else
            { LogHelpler.WriteLog("AutoDeliveryForm (最后一个)"); }
            SPMES_PTL.SPMES_PTL_ListDspDigit5OneCell(sn, ref msg);
            LogHelpler.WriteLog("AutoDeliveryForm 接口返回信息" + msg);
        }

        /// <summary>
        /// Hands the command items that are still open to the pick-to-light API to initialise its
        /// list display. ParObject must be a List of DeliveryCommandItemDtlModel, or the cast
        /// throws.
        /// </summary>
        private void SendProductList(Object ParObject)
        {
            List<DeliveryCommandItemDtlModel> itemList = (List<DeliveryCommandItemDtlModel>)ParObject;
            List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel> items = null;
            // The JSON round trip converts the form's model into the API's same-named type by
            // matching property names; only items with SIGN false are passed, so finished items
            // are left out.
            var str = JsonConvert.SerializeObject(itemList.Where(w => w.SIGN == false).ToList());
            items = JsonConvert.DeserializeObject<List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel>>(str);
            // Success and failure are both only logged; nothing is shown to the user.
            if (SPMES_PTL.SPMES_PTL_DspDigit5ListInit(items, ref msg))
            {
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递接口返回信息" + msg);
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递成功");
            }
            else
            {
                LogHelpler.WriteLog("AutoDeliveryForm 配送商品传递错误" + msg);
            }
        }
        #endregion

        private void gvData_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // A null BOX_ID counts as 0, so only lines already stamped with a box number by
            // whole-box weighing get the pale green background.
            int bId = gvData.GetRowCellValue(e.RowHandle, "BOX_ID") == null ? 0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
            if (bId > 0)
            {
                e.Appearance.BackColor = Color.PaleGreen;
            }
        }

        /// <summary>
        /// 作废要货单
        /// </summary>
        private void btnOrderInvalid_Click(object sender, EventArgs e)
        {
            // Voiding needs a selected store document, an OK on the confirmation and an OK from
            // the Verification dialog, in that order; declining either dialog leaves everything
            // untouched.
            try
            {
                if (sdcModel == null) return;
                DialogResult _result = MessageUtil.ShowMessageBox("您确定要作废当前门店的要货单么?", "提示信息", MessageBoxButton.OKCancel);
                if (_result == DialogResult.OK)
                {
                    Verification verfy = new Verification();
                    verfy.ShowIcon = false;
                    verfy.ShowInTaskbar = false;
                    if (verfy.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (sdcModel != null)
                        {
                            btnOrderInvalid.Enabled = false;
                            StringBuilder sbJson = new StringBuilder();
                            // The request body carries document id, scale id, scale type, login
                            // name and production plan id; pdpm must be set here, or the access
                            // throws and the catch reports the failure.
                            sbJson.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\""+ scaleId + "\",\"scaleType\":\""+ PSsingleChoose + "\",\"loginName\":\"" + UserLoginModel.USER_LOGIN_ID + "\",\"productPlanId\":\"" + pdpm.PLAN_ID + "\"}");
                            var ur = urlNet.ToString() + "api/system/factory/delivery/cancelDoc";
                            string s = RestClient.postHttp(ur, sbJson.ToString());
                            JObject joResult = (JObject)JsonConvert.DeserializeObject(s);
                            string alertMessage = joResult["msg"].ToString();
                            // Only code "0" counts as success; any other code shows the server's
                            // msg and returns with the form unchanged apart from the re-enabled
                            // button.
                            if ("0".Equals(joResult["code"].ToString()))
                            {
                                btnOrderInvalid.Enabled = true;
                                deleteTemp();
                            }
                            else
                            {
                                btnOrderInvalid.Enabled = true;
                                MessageUtil.ShowMessageBox(alertMessage, "提示信息", MsgBoxType.Error, 5);
                                return;
                            }

                            // After a successful cancel the form is reset: fixed tare is switched
                            // off in the UI, tWeight cleared, and dbm set to null so box numbering
                            // starts again at 1.
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                            }
                            tWeight = 0;
                            dbm = null;
                            // The scale tare is cleared only in weighing mode, that is when
                            // IS_WEIGHT is null, empty or anything other than "N".
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                btnClearTare_Click(null, null);
                            }
                                clearData();
                                if (!(btnStartDelivery.Text).Equals("开始自动配送"))
                                {
                                    btnStartDelivery.Text = "开始自动配送";
                                    btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                                    btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                                }
                                // autoData reloads the data, after which the customer screen is
                                // rebound to commandItems and the plan grid's focused row.
                                autoData();
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                    onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                btnOrderInvalid.Enabled = true;
                MessageUtil.ShowMessageBox("作废要货单失败，请稍后再试！", "提示信息", 5);
                logger.Debug("作废要货单异常：" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles automatic delivery, using btnStartDelivery.Text as the state: the start caption
        /// means idle, the stop caption means running.
        /// </summary>
        private void btnStartDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                if (sdcModel == null) { MessageUtil.ShowMessageBox("请先选择门店", "提示信息", 5); return; }
                // Only a store whose STORE_STATUS_ID is exactly "OPEN" may be delivered to.
                if (sdcModel.STORE_STATUS_ID != "OPEN") { MessageUtil.ShowMessageBox("门店营业状态异常，需联系运营中心调整为营业中后才可配送！", "信息提示", MsgBoxType.OK, 5); return; }
                if (commandItems != null && commandItems.Count > 0)
                {
                    // With command items loaded and none left with SIGN false, the button is
                    // forced back to idle and the handler returns; the message about finished
                    // items appears only when delivery was not already running.
                    int tmp = commandItems.Count(p => p.SIGN == false);
                    if (tmp <= 0)
                    {
                        if (btnStartDelivery.Text == "停止自动配送")
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                            panelProduct.Visible = false;
                        }
                        else
                        {
                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                            panelProduct.Visible = false;
                            MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.OK, 5);

                        }
                        return;
                    }
                }
                if (btnStartDelivery.Text == "开始自动配送")
                {
                    // Starting in weighing mode on a scale other than "SG" needs the terminal out
                    // of gross weighing mode, so a tare must already be set; the "SG" path makes
                    // no such check.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        if (AttratiItem.scaleType == "SG")
                        {
                        }
                        else
                        {
                            if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode
                                    == enumScaleWeighingMode.GrossWeighing)
                            {
                                MessageUtil.ShowMessageBox("请先去皮.", "提示信息", 5);
                                return;
                            }
                            // The weighing mode is logged at Error level on every start that
                            // passes this check.
                            logger.Error("状态:" + sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode.ToString() + "，" + enumScaleWeighingMode.GrossWeighing.ToString());
                        }
                    }
                }
                if (btnStartDelivery.Text == "停止自动配送")
                {
                    btnStartDelivery.Text = "开始自动配送";
                    btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                    btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                    panelProduct.Visible = false;
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ShowPorductPanl(null);
                    }
                }
                else
                {
                    // Starting turns the button red with the stop caption, shows the product panel
                    // and calls deliveryData; stopping above only restores the idle look and
                    // clears the customer screen's product panel.
                    btnStartDelivery.Text = "停止自动配送";
                    btnStartDelivery.Appearance.BackColor = Color.Red;
                    btnStartDelivery.Appearance.BorderColor = Color.Red;
                    panelProduct.Visible = true;
                    deliveryData();
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("自动配送失败，请稍后再试！", "提示信息", 5);
                logger.Error("btnStartDelivery_Click erro " + ex.Message);
            }
        }
    }
}
