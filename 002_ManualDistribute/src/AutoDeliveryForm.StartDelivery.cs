/*
 * Handles the order-level actions of the automatic delivery form: voiding the current order entry,
 * starting and stopping automatic delivery, loading order lines, deleting a local file and
 * colouring grid rows. State lives in form fields (the selected store sdcModel, the current item
 * dcModel, the order lines commandItems) and in button captions. btnStartDelivery's text is the
 * running flag, switching between "开始自动配送" (idle) and "停止自动配送" (running), and btnFixedTare's text
 * shows whether fixed tare is on. Each handler checks these fields before it acts, and results are
 * mirrored on whichever customer screen subScreen selects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using PosCommons.Moudule;
using PosCommons.CommonMethod;
using PosCommons.UI;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using ManualDistribute.BLL;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using NLog;
using System.IO;
using PosCommons.CustomerScreen;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using PosCommons;

namespace ManualDistribute
{
    /// <summary>
    /// 自动配送
    /// </summary>
    public partial class AutoDeliveryForm
    {
        /// <summary>
        /// 删除文件
        /// </summary>
        private void deleteFile()
        {
            try
            {
                // The path is the application base directory plus "AutoDelivery". File.Exists is
                // true only for a file, so a directory with that name is left alone.
                var deleteFilePath = AppDomain.CurrentDomain.BaseDirectory + "AutoDelivery";
                if (File.Exists(deleteFilePath))
                {
                    var f = DevMethod.DeleteFile(deleteFilePath);
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the operator and also logged, so a failed delete does not
                // stop the caller.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }

        /// <summary>
        /// 作废当前向不向单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOrderInvalid_Click(object sender, EventArgs e)
        {
            // A store and a current item must both be selected, because the update below needs the
            // store's DOC_ID and the item's PRODUCT_ID.
            if (sdcModel == null) return;
            if (dcModel == null) return;
            var dialogResult = MessageUtil.ShowMessageBox("您确定要作废当前门店的要货单么?", "提示信息", MessageBoxButton.OKCancel);
            if (dialogResult == DialogResult.OK)
            {
                // After the OK/Cancel confirmation, a second Verification dialog must also return
                // OK before anything changes.
                Verification v = new Verification();
                v.ShowIcon = false;
                v.ShowInTaskbar = false;
                DialogResult dr = v.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    if (sdcModel == null) return;

                    var msg = "";
                    // msg is filled by reference and chooses the follow-up step below. The flag's
                    // code must be "S" for success, otherwise its message is shown and nothing
                    // else changes.
                    var flag = DbBLL.UpdateDeliveryCommandPlan(sdcModel.DOC_ID, dcModel.PRODUCT_ID, UserLoginModel.PARTY_ID, ref msg);
                    if (!flag.flag.Equals("S"))
                    {
                        MessageUtil.ShowMessageBox(flag.msg, "提示信息");
                        return;
                    }
                    // Voiding turns fixed tare off: the tare button and labels go back to their
                    // normal captions and colours, and tWeight is reset.
                    if (!(btnFixedTare.Text.Equals("固定去皮")))
                    {
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                    }
                     tWeight = 0;

                    // A null or empty IS_WEIGHT counts as weighing mode. Only an explicit "N"
                    // skips clearing the scale tare.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        btnClearTare_Click(null, null);
                    }
                    deleteTemp();
                    // Unless msg is "1", the voided item is marked SIGN and the data is reloaded.
                    // SIGN must be set before clearData(), because clearData() sets dcModel to
                    // null. When msg is "1", delivery is stopped if it is running and autoData()
                    // is called instead.
                    if (msg != "1")
                    {
                        dcModel.SIGN = true;
                        clearData();
                        data();
                        deliveryData();
                    }
                    else
                    {
                        if (!(btnStartDelivery.Text.Equals("开始自动配送")))
                        {

                            btnStartDelivery.Text = "开始自动配送";
                            btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                            btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                        }
                        autoData();
                    }
                    // subScreen "1" selects customerScreen, any other value selects
                    // subCustomerScreen. Either one is refreshed only if it exists.
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ShowPorductPanl(null);
                            customerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ShowPorductPanl(null);
                            subCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取配送商品的要货数据，返回订单的主体部分
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="planId"></param>
        /// <param name="scaleId"></param>
        /// <returns></returns>
        private List<DeliveryCommandItemDtlModel> deliveryCommandItemDate(string docId, string planId, string scaleId)
        {
            // Stays null unless DbBLL fills it by reference. The returned status is not checked,
            // so callers must handle a null list. Arguments go to DbBLL in the order docId,
            // scaleId, planId.
            List<DeliveryCommandItemDtlModel> model = null;
            var flag = DbBLL.DeliveryCommandItemDataById(docId, scaleId, planId, ref model);
            return model;
        }

        /// <summary>
        /// Toggles automatic delivery, using btnStartDelivery's caption as the running flag.
        /// </summary>
        private void btnStartDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                if (sdcModel == null)
                {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息");
                }
                else
                {
                    // Only a store whose STORE_STATUS_ID is exactly "OPEN" may be delivered to.
                    if (sdcModel.STORE_STATUS_ID != "OPEN")
                    {
                        MessageUtil.ShowMessageBox("门店营业状态异常，需联系运营中心调整为营业中后才可配送！","信息提示",MsgBoxType.Msg);
                        return ;
                    }
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        // Counts lines not yet SIGNed. If there are none, delivery is forced back
                        // to idle with the product panel hidden. The "order complete" message
                        // appears only when delivery was not already running.
                        int count = commandItems.Count(p => !(p.SIGN));
                        if (count<=0)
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
                                MessageUtil.ShowMessageBox("要货单中的商品已配置完成,请[单店完成]或使用商品预置键添加商品.", "提示信息", MsgBoxType.Msg);
                            }
                            return;
                        }
                    }
                    // Before starting with weighing enabled on the non-"SG" scale, the scale must
                    // already be tared. A scale still in gross weighing mode blocks the start.
                    if (btnStartDelivery.Text == "开始自动配送")
                    {
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            if (AttratiItem.scaleType == "SG")
                            { 
                            
                            }
                            else
                            {
                                if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                                {
                                    MessageUtil.ShowMessageBox("请先去皮.", "提示信息");
                                    return;
                                }
                                else
                                {
                                    logger.Error("状态:" + sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode.ToString() + "，" + IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing.ToString());
                                }
                            }
                        }
                    }

                    if (btnStartDelivery.Text == "停止自动配送")
                    {
                        btnStartDelivery.Text = "开始自动配送";
                        btnStartDelivery.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                        btnStartDelivery.Appearance.BorderColor = Color.FromArgb(128, 255, 128);
                        panelProduct.Visible = false;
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
                    else
                    {
                        // Entering the running state shows the product panel and loads the current
                        // delivery data through deliveryData().
                        btnStartDelivery.Text = "停止自动配送";
                        btnStartDelivery.Appearance.BackColor = Color.Red;
                        btnStartDelivery.Appearance.BorderColor = Color.Red;
                        panelProduct.Visible = true;
                        deliveryData();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged only; no message box is shown.
                logger.Error("btnStartDelivery_Click erro " + ex.Message);
                createLog(ex);
            }
        }

        /// <summary>Custom draw the cells of rows that have a box.</summary>
        private void gvData_CustomDrawCell(Object sender,
                                            DevExpress.XtraGrid.
                                            Views.Base.
                                            RowCellCustomDrawEventArgs e)
        {
            // A null BOX_ID counts as 0. For example, a BOX_ID of 3 paints the cell PaleGreen,
            // while 0 or null keeps the default colour.
            var boxId = gvData.GetRowCellValue(e.RowHandle, "BOX_ID") == null ? 0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
            if (boxId > 0)
            {
                e.Appearance.BackColor = Color.PaleGreen;
            }
        }
    }
}
