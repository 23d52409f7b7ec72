/*
 * Handles deleting delivered lines from an online delivery form, the on-screen numeric keypad, the
 * shortage action and the scale weight listener. A single line, the last box or the whole order is
 * deleted by posting JSON to the same clearPsItem endpoint, and only the keys sent differ: lineNo,
 * boxId, or just docId with scaleId. A response whose "code" is "0" counts as success, after which
 * clearData, data and deliveryData refresh the form and the customer display is rebound. Whole-box
 * weighing mode is on unless IS_WEIGHT is exactly "N"; in that mode maxBox limits what may be
 * deleted and the scale is tared or zeroed. noBtnClick and btnClick lock and unlock the same
 * controls while the delete-type panel is open, and the keypad writes into the quantity box chosen
 * by the shared texts field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PosCommons.Model.DistributeModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.UI;
using System.IO.Ports;
using IND880.Advance.APIClient.Events;
using IND880.Advance.APIClient;
using PosCommons.CommonMethod;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using PosCommons.Model.Temp;
using MainProject;
using System.Drawing.Printing;
using PrintTemplate;
using UserModel = PosCommons.Model.UserModel;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        /// <summary>
        ///删除单品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceProductDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens on an empty grid; the focused row is cast to
                // DeliveryItemDtlModel, so a row of any other type throws into the catch below.
                if (gvData.RowCount > 0)
                {
                    DeliveryItemDtlModel mitem = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                    // Whole-box mode applies when IS_WEIGHT is null, empty or any value other than
                    // "N"; only "N" takes the plain delete path in the else branch.
                    if (string.IsNullOrEmpty(UserModel.UserLoginModel.IS_WEIGHT) || !UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        //1、判断是否整筐称重商户，如果整筐称重商户，则判断这个商品所属筐号是否称重，如果已经称重，则提示"商品属于XX筐号,已进行整筐称重，您不能删除!"
                        if (mitem.BOX_ID != maxBox)
                        {
                            // Only items in the open box (BOX_ID equal to maxBox) may be removed;
                            // with maxBox 3, an item in box 2 is refused here because that box has
                            // already been weighed as a whole.
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息");
                            return;
                        }
                        //2、确定删除商品后提示，商品删除后,整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + mitem.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            // A second confirmation is required, that the item has physically been
                            // taken out of the box, because the scale is retared next from
                            // whatever it now carries.
                            if (DialogResult.OK == MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                            {
                                //将删除之前的行索引保存起来
                                int delrow = gvData.FocusedRowHandle;
                                //去皮设为自动模式 
                                if (AttratiItem.scaleType == "SG")
                                {
                                    // SG scales get a tare command with the value "0.1"; every
                                    // other scale is tared at the gross weight currently read from
                                    // the terminal.
                                    send_tare("0.1");
                                }
                                else
                                {
                                    double currentWeight = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    // Taring at the current gross weight makes the net reading
                                    // restart from zero once the item is out of the box.
                                    sHelper.TareScale(currentWeight, true);
                                }
                                // Disabled to block repeat clicks during the server call;
                                // DanProduct re-enables it on both its success and failure
                                // branches.
                                btnChoiceProductDelete.Enabled = false;

                                DanProduct(mitem, delrow);

                                //给副屏(客显)传值
                                if (onLineSubCustomerScreen != null)
                                {
                                    // Rebinds the customer display with the refreshed list and the
                                    // focus that DanProduct has just set.
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }
                    }
                    else
                    {
                        //将删除之前的行索引保存起来
                        int delrow = gvData.FocusedRowHandle;
                        // With IS_WEIGHT "N" there is no box check, confirmation or tare; the line
                        // is deleted at once.
                        DanProduct(mitem, delrow);
                        //给副屏(客显)传值
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Re-enables the button in case the exception came after it was disabled, for
                // example from DanProduct's server call or JSON parsing.
                btnChoiceProductDelete.Enabled = true;
                MessageUtil.ShowMessageBox("删除单品失败，请稍后再试！", "提示信息");
                logger.Debug("删除单品异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 删除单品
        /// </summary>
        /// <param name="item">实体</param>
        /// <param name="rowhandel">gvData的行下标</param>
        public void DanProduct(DeliveryItemDtlModel item, int rowhandel)
        {
            // The body carries only lineNo and docId, both as JSON strings, e.g.
            // {"lineNo":"3","docId":"…"}.
            StringBuilder json = new StringBuilder();
            json.Append("{\"lineNo\":\"" +
            item.LINE_NO.ToString() + "\",\"docId\":\"" + sdcModel.DOC_ID + "\"}");

            // SingleReturn_Click and NotSingleReturn_Click post to this same endpoint; here the
            // lineNo key selects a single line.
            string url = urlNet.ToString() + "api/system/factory/delivery/clearPsItem";
            string result = RestClient.postHttp(url, json.ToString());
            // The reply must be a JSON object with "code" and "msg"; a missing key or non-object
            // body throws, and the calling click handler's catch reports the failure.
            JObject jsonO = (JObject)JsonConvert.DeserializeObject(result);
            string msg = jsonO["msg"].ToString();
            if ("0".Equals(jsonO["code"].ToString()))
            {
                btnChoiceProductDelete.Enabled = true;
                //恢复之前删除的位置
                //当rowindel为0时，表示是整框第一个商品
                //当rowindel不为0时候，表示删除的是新数据后面的数据，所以要在上一次值的位置
                gvData.DeleteSelectedRows();
                // Focus moves to the row above the deleted one, or stays at 0 when the first row
                // went; deleting row 4 focuses row 3, deleting row 0 focuses row 0.
                gvData.FocusedRowHandle = rowhandel == 0 ? 0 : rowhandel - 1;
                // Resets the inputs and selected item models before data and deliveryData refresh
                // the form.
                clearData();
                data();
                deliveryData();
            }
            else
            {
                btnChoiceProductDelete.Enabled = true;
                MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Warming);
            }
        }

        /// <summary>
        /// 删除整单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            try
            {
                // The delete-type panel is offered only when delivered lines exist; noBtnClick
                // locks the other controls until Revoke_Click or a delete handler calls btnClick.
                if (dimList.Count > 0)
                {
                    deleteType.Visible = true;
                    deleteType.BringToFront();
                    noBtnClick();
                }
            }
            catch (Exception ex)
            {

                MessageUtil.ShowMessageBox("删除整框失败，请稍后再试！", "提示信息");
                logger.Debug("btnDeleteAllProduct_Click：" + ex.Message);
            }
        }

        private void Revoke_Click(object sender, EventArgs e)
        {
            try
            {
                // Backs out of the delete-type panel and re-enables everything noBtnClick turned
                // off.
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {

                MessageUtil.ShowMessageBox("删除整框返回失败！", "提示信息");
                logger.Debug("Revoke_Click：" + ex.Message);
            }

        }

        /// <summary>
        /// 删除一筐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // Guarantees the list has an item, so the LastOrDefault calls below find a last
                // line.
                if (dimList.Count <= 0)
                {
                    MessageUtil.ShowMessageBox("没有已分拣商品，无法删除!", "提示信息");
                    return;
                }
                if (string.IsNullOrEmpty(UserModel.UserLoginModel.IS_WEIGHT) || !UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    //1、判断是否整筐称重商户，如果是整筐称重商户，并且有未整筐称重的筐号，则提示"存在未整筐称重商品,请先删除!"
                    if (dimList.LastOrDefault().BOX_ID == maxBox)
                    {
                        MessageUtil.ShowMessageBox("存在未整筐称重商品,请先删除!", "提示信息");
                        return;
                    }
                }
                //2、提示"您确定要删除前一框么?"
                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除前一框么?", "提示信息", MessageBoxButton.OKCancel))
                {
                    SingleReturn.Enabled = false;
                    // The last line's box is the one to delete; dm keeps every line from other
                    // boxes, converting each BOX_ID to an integer before comparing it with the
                    // last box's text.
                    string lastInt = dimList.LastOrDefault().BOX_ID.ToString();
                    List<DeliveryItemDtlModel> dm = dimList.Where(t => !lastInt.Equals(Convert.ToInt32(t.BOX_ID).ToString())).ToList();
                    //调Restlient方法
                    StringBuilder json = new StringBuilder();
                    // boxId is sent as a JSON number, while docId and scaleId are strings.
                    json.Append("{\"boxId\":" + Convert.ToInt32(lastInt).ToString() + ",\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\"}");
                    string url = urlNet.ToString() + "api/system/factory/delivery/clearPsItem";
                    string result = RestClient.postHttp(url, json.ToString());
                    JObject jsonO = (JObject)JsonConvert.DeserializeObject(result);
                    string msg = jsonO["msg"].ToString();
                    if ("0".Equals(jsonO["code"].ToString()))
                    {
                        SingleReturn.Enabled = true;
                        //重新绘制maxBox
                        if (Convert.ToInt32(maxBox) > 1)
                        {
                            maxBox = Convert.ToInt32(maxBox) - 1;
                        }

                        clearData();
                        data();
                        deliveryData();
                    }
                    else
                    {
                        SingleReturn.Enabled = true;
                        MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Warming);
                        return;

                    }
                    // The list is replaced by the locally filtered dm, so the grid shows only the
                    // remaining boxes; the panel is closed here only on a successful reply.
                    dimList = dm;
                    gvData.RefreshData();
                    gcData.DataSource = dimList;
                    deleteType.Visible = false;

                    //给副屏(客显)传值
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }

                }
                // Restores the controls whether the prompt was confirmed or cancelled.
                btnClick();

            }
            catch (Exception ex)
            {
                // On any exception both the locked controls and this button are restored so the
                // form stays usable.
                btnClick();
                SingleReturn.Enabled = true;
                MessageUtil.ShowMessageBox("删除最近一次整框重量失败，请稍后再试！", "提示信息");
                logger.Debug("删除最近一次整框重量异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 删除整框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotSingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                //提示：您确定要全部删除么？
                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要全部删除么?", "提示信息", MessageBoxButton.OKCancel))
                {

                    if (dimList != null)
                    {
                        NotSingleReturn.Enabled = false;

                        //调Restlient方法，删除商品明细
                        StringBuilder json = new StringBuilder();
                        // Only docId and scaleId are sent, with no lineNo or boxId.
                        json.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\",\"scaleId\":\"" + scaleId + "\"}");
                        string url = urlNet.ToString() + "api/system/factory/delivery/clearPsItem";
                        string result = RestClient.postHttp(url, json.ToString());
                        JObject jsonO = (JObject)JsonConvert.DeserializeObject(result);
                        string msg = jsonO["msg"].ToString();
                        if ("0".Equals(jsonO["code"].ToString()))
                        {
                            NotSingleReturn.Enabled = true;
                            // No box remains after a full delete, so the box counter restarts at
                            // 1.
                            maxBox = 1;
                            //重新获取绘制计划
                            data();
                            // The list is emptied in place and the grid unbound; dmodel and
                            // dcModel are dropped further down and tWeight is reset to 0.
                            dimList.Clear();
                            gcData.DataSource = null;
                            clearData();
                            dmodel = null;

                            // The same IS_WEIGHT rule as in the single delete decides whether the
                            // scale is reset: a zero command for SG, ClearScale for other scale
                            // types.
                            if (string.IsNullOrEmpty(UserModel.UserLoginModel.IS_WEIGHT) || !UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                //处于去皮状态时，先回零后清空
                                if (AttratiItem.scaleType == "SG")
                                {
                                    send_zero();
                                }
                                else
                                {
                                    sHelper.ClearScale();
                                }

                            }

                            tWeight = 0;
                            dcModel = null;
                            //恢复按钮
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                // Fixed-tare texts and colours return to their defaults only when
                                // the button text differs from its default.
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                            }
                            // Hides the product panel and clears both box messages so no prompt
                            // from the old order stays on screen.
                            panelProduct.Visible = false;
                            lblBoxDeviationMessage.Text = "";
                            lblChangeBoxMessage.Text = "";

                            //给副屏(客显)传值
                            if (onLineSubCustomerScreen != null)
                            {
                                // The customer display receives empty box-change prompts and the
                                // now empty list.
                                onLineSubCustomerScreen.ChangeBoxPrompt("", "");
                                onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }

                            deliveryData();
                            if (sdcModel != null)
                            {
                                // Announces the store of the current document once the reset is
                                // done.
                                MessageUtil.ShowMessageBox("开始配送[" + sdcModel.STORE_NAME + "]门店.", "提示信息", 3);
                            }

                        }
                        else
                        {
                            NotSingleReturn.Enabled = true;
                            MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Warming);
                            return;
                        }
                    }
                }
                // Reached after a cancelled prompt or a successful delete; a failed server reply
                // has already returned with the panel still shown.
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {

                NotSingleReturn.Enabled = true;
                MessageUtil.ShowMessageBox("删除全部数据失败，请稍后再试！", "提示信息");
                logger.Debug("删除全部数据异常：" + ex.Message);
                deleteType.Visible = false;
                btnClick();

            }


        }

        /// <summary>
        /// 删除整框时，禁用所有按钮
        /// </summary>
        public void noBtnClick()
        {
            // Disables, in the same order, exactly the controls btnClick enables; a control added
            // to one list must be added to the other or it stays locked or unlocked.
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
        /// 删除框后，按钮恢复使用
        /// </summary>
        public void btnClick()
        {
            // Mirror of noBtnClick, called after the delete-type panel closes and from the delete
            // handlers' catch blocks.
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
        /// 前台关闭窗体 恢复为自动模式
        /// 释放串口资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {

            // SG scales stop their weight thread; other scales release the helper's resources,
            // skipped if the helper was never created.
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

            // Ends the whole process, not just this form, once closing has finished.
            Environment.Exit(0);
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {
            //隐藏面板
            if (panelProduct.Visible && pModel != null)
            {
                // Cancelling applies only to a manually chosen product (pModel): quantities reset
                // to "0" and the customer display's product panel is cleared by passing null.
                txtQuantity.Text = "0";
                txtDeliveryQuantity.Text = "0";
                panelProduct.Visible = false;
                pModel = null;

                //给副屏(客显)传值
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(null);
                }

            }
            else if (panelProduct.Visible && dcModel != null)
            {
                // With dcModel set, the panel belongs to an automatic delivery and cannot be
                // dismissed.
                MessageUtil.ShowMessageBox("当前正在进行自动配送,不能取消!", "提示信息", MsgBoxType.Info);
            }

        }


        /// <summary>
        ///缺货操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            try
            {
                if (dimList == null)
                {
                    // Created when null so the grid binding below never receives null.
                    dimList = new List<DeliveryItemDtlModel>();
                }
                //缺货操作
                if (dcModel != null)
                {
                    if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                    {
                        // A product without SALE_UNIT is refused before any server call.
                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Info);
                        return;
                    }

                    DeliveryItemDtlModel dlmodel = new DeliveryItemDtlModel();

                    StringBuilder json = new StringBuilder();
                    // The shortage goes to rejectPsItem with docId, lineNo and scaleId as strings
                    // and the open box maxBox as a number.
                    json.Append("{\"docId\":\"" + sdcModel.DOC_ID + "\"" +
                        ",\"lineNo\":\"" + dcModel.LINE_NO.ToString() + "\"" +
                        ",\"scaleId\":\"" + scaleId + "\"" +
                        ",\"boxId\":" + maxBox.ToString() + "}");
                    string url = urlNet.ToString() + "api/system/factory/delivery/rejectPsItem";
                    string result = RestClient.postHttp(url, json.ToString());

                    JObject jsonO = (JObject)JsonConvert.DeserializeObject(result);
                    string msg = jsonO["msg"].ToString();
                    if ("0".Equals(jsonO["code"].ToString()))
                    {
                        // A successful reply refreshes the form, here also calling Yidata, which
                        // the delete paths do not.
                        clearData();
                        data();
                        Yidata();
                        deliveryData();
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Warming);
                        return;
                    }
                }
                // Also runs when dcModel is null, rebinding the grid and focusing its last row;
                // with 5 rows, row 4 is focused.
                gvData.RefreshData();
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;

                //给副屏(客显)传值
                if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                }
                if ((gvDataPlan.RowCount > 0) && gvDataPlan.FocusedRowHandle > 8)
                {
                    // When the plan grid's focus is past row 8 it scrolls so the focused row sits
                    // 7 rows below the top; focus 12 gives top row 5.
                    gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                }

            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("缺货失败，请稍后再试！", "提示信息");
                logger.Debug("缺货异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 标识是输入的那个控件  1：数量  2:配送数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quantity_Click(object sender, EventArgs e)
        {
            // texts is read by number_Click and btnClear_Click: 1 targets txtQuantity, any other
            // value targets txtDeliveryQuantity.
            texts = 1;
        }
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            texts = 2;
        }
        /// <summary>
        /// 数字键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void number_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                // The target box takes focus first because SendKeys types into the focused
                // control; the button's Text is what is typed, so "00" enters two zeros.
                txtQuantity.Focus();
                SimpleButton btn = (SimpleButton)sender;
                SendKeys.Send(btn.Text);
            }
            else
            {
                txtDeliveryQuantity.Focus();
                SimpleButton btn = (SimpleButton)sender;
                SendKeys.Send(btn.Text);
            }
        }
        //删除
        private void btnBack_Click(object sender, EventArgs e)
        {
            // Sends a backspace to whichever control has focus, without consulting texts.
            SendKeys.Send("{BACKSPACE}");
        }
        /// <summary>
        /// 清除输入框文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                // Quantity is emptied, while delivery quantity goes back to "1", the same default
                // clearData uses.
                txtQuantity.Text = string.Empty;
            }
            else
            {
                txtDeliveryQuantity.Text = "1";
            }
        }

        /// <summary>
        /// 监听读取重量
        /// 称重 定义单品
        /// </summary>
        private void weight()
        {
            try
            {
                // Each call creates a new ScaleHelpers and attaches a handler that runs on every
                // reading; product labels come from pModel when set, otherwise from dcModel.
                sHelper = new ScaleHelpers();
                sHelper.ScaleWeightReceivedEventHandler = (s, e) =>
                {
                    if (pModel != null)
                    {
                        //商品名
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        //供货价
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        // A unit of "WT_kg" marks a weighed product, so the weight label shows and
                        // the quantity box hides; pModel is checked on PRIMARY_UNIT, dcModel on
                        // SALE_UNIT.
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            lblProductWeight.Visible = true;
                            txtQuantity.Visible = false;
                        }
                    }
                    else
                    {
                        if (dcModel != null)
                        {
                            //商品名
                            lblProductName.Text = dcModel.PRODUCT_NAME;
                            //供货价
                            lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                            //称重商品
                            if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                            }

                        }
                    }
                    // Stable readings are rounded to three decimals, so 1.23456 shows "1.235" and
                    // an exact 0 shows "0.000".
                    if (e.Data.WeightStable)
                    {
                        #region 称稳定重量
                        //重量                      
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
                        #endregion
                    }
                    else
                    {
                        #region 实时重量不稳定
                        //重量                      
                        lblMessage.Text = "重量不稳定或重量为0";
                        // An unstable reading shows zero weight and a white stability marker,
                        // while the tare label keeps its last value.
                        lblProductWeight.Text = "0.000";
                        lblCurrentWeight.Text = "0.000";
                        clblStable.bColor = Color.White;
                        #endregion
                    }

                    //给副屏(客显)传值
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                        // The customer display receives the typed quantity for counted products
                        // and the weight text for weighed ones.
                        string str = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                        onLineSubCustomerScreen.ShowPorductQuantity(str);
                    }

                    // The tare marker is red in net weighing mode and white in any other mode.
                    if (e.Data.ScaleWeighingMode.Equals(IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.NetWeighing))
                    {
                        clblTara.bColor = Color.Red;
                    }
                    else
                    {
                        clblTara.bColor = Color.White;
                    }

                };

                // The handler is attached before Listen is called.
                sHelper.Listen();
                #region 设定数量输入框是否可以编辑
                // Counted products get an editable quantity box instead of the weight label; a
                // null or empty unit leaves visibility as it was.
                if (pModel != null)
                {
                    //不是称重商品
                    if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && !pModel.PRIMARY_UNIT.Equals("WT_kg"))
                    {
                        //重量                      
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
                        //不是称重商品
                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && !dcModel.SALE_UNIT.Equals("WT_kg"))
                        {
                            //重量                    
                            lblProductWeight.Visible = false;
                            txtQuantity.Enabled = true;
                            txtQuantity.Visible = true;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure while creating or starting the helper is logged and reported as a
                // scale connection problem.
                logger.Debug("weight异常：" + ex.Message);
                MessageUtil.ShowMessageBox("连接电子秤失败，无法读取重量，请检查设备连接！", "提示信息");
            }
        }
        
        /// <summary>
        /// 清空输入框
        /// </summary>
        private void clearData()
        {
            //重量 复原
            txtQuantity.Text = null;
            // Delivery quantity defaults to "1" and weight to "0.000"; with dcModel and pModel
            // both null, the scale handler stops updating the product labels.
            txtDeliveryQuantity.Text = "1";
            lblProductWeight.Text = "0.000";
            dcModel = null;
            pModel = null;
        }
    }
}
