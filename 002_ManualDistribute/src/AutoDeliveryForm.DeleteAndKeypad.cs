/*
 * Handles removing lines from the delivery grid and drives the on-screen numeric keypad. A line
 * can be removed in three ways: one focused row, every row of the last box, or everything. Each
 * path then either saves the remaining lines with saveDeliveryCommandItem or calls deleteTemp when
 * none remain, and rebinds the customer-facing screen that subScreen selects. While the deleteType
 * choice panel is open, noBtnClick disables the main controls and the panel's handlers call
 * btnClick to turn them back on. The shortage button adds a zero-quantity row marked "缺货". The
 * shared texts field tells the keypad which quantity box receives its keystrokes.
 */
using PosCommons.Moudule;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Linq;

using DevExpress.XtraGrid;
using System.Data;
using PosCommons.UI;
using PosCommons.Model;
using ManualDistribute;
using PosCommons.Model.DistributeModel;
using DevExpress.XtraGrid.Columns;
using IND880.Advance.APIClient;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using PosCommons.Model.UserModel;
using PosCommons.Model.Temp;
using PosCommons;




namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        /// <summary>
        /// 删除当前商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceProductDelete_Click(object sender, EventArgs e)
        {
            // Any exception is shown in a message box and logged through createLog, so a failure
            // after DeleteSelectedRows leaves the row already removed.
            try
            {
                // The two top-level branches differ only in how the tare is taken after a
                // confirmed delete in weighing mode. The "SG" scale type calls send_tare, and
                // every other type reads the gross weight from sHelper and calls TareScale. The
                // branches that run without weighing are identical.
                if (AttratiItem.scaleType == "SG")
                {
                    if (gvData.RowCount > 0)
                    {
                        // Rows of gvData are DeliveryItemDtlModel, so the focused row is cast
                        // directly. The RowCount check above keeps this from running on an empty
                        // grid.
                        DeliveryItemDtlModel deliveryModel = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        // Weighing mode is on unless IS_WEIGHT is exactly "N"; a null or empty
                        // value counts as on. SingleReturn_Click and NotSingleReturn_Click use the
                        // same test.
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            // A row with a positive BOX_ID belongs to a whole weighed box and
                            // cannot be removed one at a time; SingleReturn_Click removes such
                            // rows by box. GetValueOrDefault treats a null BOX_ID as 0, so those
                            // rows pass this check.
                            if (deliveryModel.BOX_ID.GetValueOrDefault() > 0)
                            {
                                MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息", MsgBoxType.OK);
                                return;
                            }
                            // Two confirmations are required, first for the delete and then that
                            // the product has been taken out of the box. Cancelling either one
                            // leaves the grid, the scale and the saved data unchanged.
                            if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + deliveryModel.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                            {
                                if (DialogResult.OK == MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    // The handle is saved before deletion so that focus can step
                                    // back to the row above the removed one.
                                    int index = gvData.FocusedRowHandle;
                                    //去皮
                                    send_tare("0.1");

                                    // The tare command is issued only after the user confirms the
                                    // product is out, and before the row is removed.
                                    gvData.DeleteSelectedRows();
                                    // Example: deleting handle 3 moves focus to handle 2. Deleting
                                    // handle 0 keeps focus at 0, which is then the former second
                                    // row, or nothing if the grid is now empty.
                                    gvData.FocusedRowHandle = index == 0 ? 0 : index - 1;
                                    // Whether the grid still has rows decides the persistence
                                    // call: saveDeliveryCommandItem for what remains, or
                                    // deleteTemp once the grid is empty.
                                    if (gvData.RowCount > 0)
                                    {
                                        saveDeliveryCommandItem();
                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    // When subScreen is "1", only customerScreen is refreshed; any
                                    // other value refreshes subCustomerScreen instead. A null
                                    // screen is skipped.
                                    if (subScreen == "1")
                                    {
                                        if (customerScreen != null)
                                        {
                                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                    else
                                    {
                                        if (subCustomerScreen != null)
                                        {
                                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                }

                            }

                        }
                        else
                        {
                            // Without weighing mode there is no box check, no confirmation and no
                            // tare. The focused row is removed at once and focus moves up as
                            // above.
                            int i = gvData.FocusedRowHandle;
                            gvData.DeleteSelectedRows();
                            gvData.FocusedRowHandle = i == 0 ? 0 : i - 1;
                            if (gvData.RowCount > 0)
                            {
                                saveDeliveryCommandItem();
                            }
                            else
                            {
                                deleteTemp();
                            }
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }


                    }
                }
                else
                {
                    if (gvData.RowCount > 0)
                    {
                        DeliveryItemDtlModel deliveryModel = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            if (deliveryModel.BOX_ID.GetValueOrDefault() > 0)
                            {
                                MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息", MsgBoxType.OK);
                                return;
                            }
                            if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + deliveryModel.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                            {
                                if (DialogResult.OK == MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    // Same sequence as the "SG" branch, except that the tare goes
                                    // through the scale helper client rather than send_tare.
                                    int index = gvData.FocusedRowHandle;
                                    //当前秤的数值
                                    double currentWeight = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    // 执行秤的去皮操作
                                    sHelper.TareScale(currentWeight, true);

                                    // TareScale receives the gross weight read just before it, and
                                    // it runs before the row is removed.
                                    gvData.DeleteSelectedRows();
                                    gvData.FocusedRowHandle = index == 0 ? 0 : index - 1;
                                    if (gvData.RowCount > 0)
                                    {
                                        saveDeliveryCommandItem();
                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    if (subScreen == "1")
                                    {
                                        if (customerScreen != null)
                                        {
                                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                    else
                                    {
                                        if (subCustomerScreen != null)
                                        {
                                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // This no-weighing path is identical to the one in the "SG" branch.
                            int i = gvData.FocusedRowHandle;
                            gvData.DeleteSelectedRows();
                            gvData.FocusedRowHandle = i == 0 ? 0 : i - 1;
                            if (gvData.RowCount > 0)
                            {
                                saveDeliveryCommandItem();
                            }
                            else
                            {
                                deleteTemp();
                            }
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged, and the method returns without restoring any
                // earlier state.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
                return;
            }
        }
        /// <summary>
        /// 删除所有商品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the deleteType choice panel on top of the form. noBtnClick locks the other
                // controls so that only that panel stays usable until a handler that hides
                // deleteType calls btnClick.
                deleteType.Visible = true;
                deleteType.BringToFront();
                noBtnClick();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
                return;
            }
        }
        private void Revoke_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing the choice panel changes no data and only re-enables the controls.
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
                return;
            }
        }
        private void SingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // With no rows there is nothing to remove, so the controls are re-enabled and the
                // method stops.
                if (dimList == null || dimList.Count == 0)
                {
                    MessageUtil.ShowMessageBox("没有可删除的商品!", "提示信息", MsgBoxType.OK);
                    btnClick();
                    return;
                }
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // In weighing mode, deleting a box is refused while any row has a null or zero
                    // BOX_ID. Those loose rows must first be removed one at a time with
                    // btnChoiceProductDelete_Click.
                    int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (count > 0)
                    {
                        MessageUtil.ShowMessageBox("存在未整筐称重商品,请先删除!", "提示信息", MsgBoxType.OK);
                        return;
                    }
                }

                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除前一框么?", "提示信息", MessageBoxButton.OKCancel))
                {
                    // The box to remove is the BOX_ID of the last row, compared as an int string;
                    // Convert.ToInt32 turns a null BOX_ID into 0. Example: rows with box ids
                    // 1,1,2,2 give is_no "2", leaving the two rows of box 1. Outside weighing
                    // mode, a last row without a box gives "0", which removes every unboxed row.
                    string is_no = Convert.ToInt32(dimList.LastOrDefault().BOX_ID).ToString();
                    List<DeliveryItemDtlModel> dimListItem = dimList.Where(t => Convert.ToInt32(t.BOX_ID).ToString() != is_no).ToList();
                    // The box list is filtered by the same id, and a null dbm stays null.
                    List<DeliveryBoxModel> dbms = dbm == null ? null : dbm.Where(t => Convert.ToInt32(t.BOX_ID).ToString() != is_no).ToList();

                    // Both fields are replaced by new lists rather than edited in place. That is
                    // why gcData is rebound to the new dimList just below.
                    dimList = dimListItem;
                    dbm = dbms;

                    gvData.RefreshData();
                    gcData.DataSource = dimList;
                    deleteType.Visible = false;
                    // With rows left, saveDeliveryCommandItem saves them; with none left,
                    // deleteTemp runs.
                    if (gvData.RowCount > 0)
                    {
                        saveDeliveryCommandItem();
                    }
                    else
                    {
                        deleteTemp();
                    }
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                }
                // Controls are re-enabled whether or not the box delete was confirmed, and also in
                // the catch block.
                btnClick();
            }
            catch (Exception ex)
            {
                btnClick();
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
                return;
            }
        }
        private void NotSingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // After confirmation, dimList is cleared in place, so the same list instance is
                // kept. The grid is unbound, clearData runs, and dmodel and dbm are dropped.
                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要全部删除么?", "提示信息", MessageBoxButton.OKCancel))
                {
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    gcData.DataSource = null;
                    clearData();
                    dmodel = null;
                    dbm = null;
                    // In weighing mode the scale is zeroed: send_zero for the "SG" type, and
                    // sHelper.ClearScale otherwise.
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {

                        if (AttratiItem.scaleType == "SG")
                        {
                            send_zero();
                        }
                        else
                        {
                            sHelper.ClearScale();
                        }
                    }
                    // tWeight is reset to zero and the saved data is removed with deleteTemp, so
                    // nothing of the cleared delivery remains stored.
                    tWeight = 0M;
                    deleteTemp();
                    //把按钮点击状态恢复默认.
                    dcModel = null;

                    // Every item in commandItems has its SIGN flag reset to false.
                    // btnWeightShortage_Click sets this flag to true on the current item.
                    foreach (DeliveryCommandItemDtlModel comItem in commandItems)
                    {
                        comItem.SIGN = false;
                    }
                    // If the fixed-tare button is not showing its default caption "固定去皮", that
                    // caption is restored. The tare labels also get back their default texts and
                    // colors.
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                    {
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                    }
                    // The product panel is hidden and both box messages are emptied. The customer
                    // screen receives the same empty prompts below.
                    panelProduct.Visible = false;
                    lblBoxDeviationMessage.Text = "";
                    lblChangeBoxMessage.Text = "";
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ChangeBoxPrompt("", "");
                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ChangeBoxPrompt("", "");
                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                    // deliveryData runs after the full reset. sdcModel is checked only afterwards,
                    // and when it is set a tip names the store being delivered.
                    deliveryData();
                    if (sdcModel != null)
                    {
                        MessageUtil.ShowMessageBox("开始配送[" + sdcModel.STORE_NAME + "]门店.", "提示信息", MsgBoxType.Tip);
                    }
                }
                // The panel is hidden and the controls are restored whether the user confirmed or
                // cancelled. The catch block does the same.
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
                deleteType.Visible = false;
                btnClick();
                return;
            }
        }
     
        /// <summary>
        /// Disables the main buttons, the keypad and txtQuantity; txtDeliveryQuantity is not
        /// touched. btnClick works on exactly the same set of controls, so a control added to one
        /// method belongs in the other too.
        /// </summary>
        public void noBtnClick()
        {
            btnOrderInvalid.Enabled = false;    //订单作废
            btnReturn.Enabled = false;//返回主菜单
            btn_UpdateDelivery.Enabled = false;//修改验货信息
            btnChoiceProductDelete.Enabled = false;//删除商品
            btnDeleteAllProduct.Enabled = false;  //全部删除
            btnTare.Enabled = false;              //去皮
            btnClearTare.Enabled = false;         //去皮清除
            btnWeight.Enabled = false;            //称重
            simpleButton1.Enabled = false;
            btnStartDelivery.Enabled = false;     //开始配送
            btnComplete.Enabled = false;          //配送完成
            cbCarryBox.Enabled = false;           //装箱完成
            btnFixedTare.Enabled = false;         //固定去皮
            btnPrint.Enabled = false;             //打印
            btn_point.Enabled = false;            //小数点
            btn_00.Enabled = false;               //00
            btn_0.Enabled = false;                //0
            btn_1.Enabled = false;                //1
            btn2.Enabled = false;                 //2
            btn_3.Enabled = false;                //3
            btn_4.Enabled = false;                //4
            btn_5.Enabled = false;                //5
            btn_6.Enabled = false;                //6
            btn_7.Enabled = false;                //7
            btn_8.Enabled = false;                //8
            btn_9.Enabled = false;                //9
            btnClear.Enabled = false;             //清除
            btnBack.Enabled = false;              //退格
            btnConfirm.Enabled = false;           //确认
            btnPlanPUp.Enabled = false;           //配送计划上一页
            btnPlanPDown.Enabled = false;         //配送计划下一页
            btnAddProduct.Enabled = false;
            btnDeliveryPUP.Enabled = false;       //配送上一页
            btnDeliveryPDown.Enabled = false;     //配送下一页
            btnWeightShortage.Enabled = false;    //缺货
            txtQuantity.Enabled = false;          //数量
            
        }
        /// <summary>
        /// Re-enables every control that noBtnClick disables. It does so unconditionally, so a
        /// control that was disabled for another reason before noBtnClick is enabled here as well.
        /// </summary>
        public void btnClick()
        {
            btnOrderInvalid.Enabled = true;    //订单作废                           
            btnReturn.Enabled = true;          //返回主菜单                     
            btn_UpdateDelivery.Enabled = true; //修改验货信息                     
            btnChoiceProductDelete.Enabled = true;//删除商品                    
            btnDeleteAllProduct.Enabled = true;  //全部删除                      
            btnTare.Enabled = true;              //去皮                          
            btnClearTare.Enabled = true;         //去皮清除                      
            btnWeight.Enabled = true;            //称重                          
            simpleButton1.Enabled = true;
            btnStartDelivery.Enabled = true;     //开始配送                      
            btnComplete.Enabled = true;          //配送完成                      
            cbCarryBox.Enabled = true;           //装箱完成                      
            btnFixedTare.Enabled = true;         //固定去皮                      
            btnPrint.Enabled = true;             //打印                          
            btn_point.Enabled = true;            //小数点                        
            btn_00.Enabled = true;               //00                            
            btn_0.Enabled = true;                //0                             
            btn_1.Enabled = true;                //1                             
            btn2.Enabled = true;                 //2                             
            btn_3.Enabled = true;                //3                             
            btn_4.Enabled = true;                //4                             
            btn_5.Enabled = true;                //5                             
            btn_6.Enabled = true;                //6                             
            btn_7.Enabled = true;                //7                             
            btn_8.Enabled = true;                //8                             
            btn_9.Enabled = true;                //9                             
            btnClear.Enabled = true;             //清除                          
            btnBack.Enabled = true;              //退格                          
            btnConfirm.Enabled = true;           //确认                          
            btnPlanPUp.Enabled = true;           //配送计划上一页                
            btnPlanPDown.Enabled = true;         //配送计划下一页                
            btnAddProduct.Enabled = true;   
            btnDeliveryPUP.Enabled = true;       //配送上一页                    
            btnDeliveryPDown.Enabled = true;     //配送下一页
            btnWeightShortage.Enabled = true;
            txtQuantity.Enabled = true;           //数量    
           
            
            
        }
        /// <summary>
        /// 关闭程序释放资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The "SG" scale type stops the weight-reading thread. Any other type releases the
            // scale helper's resources when sHelper exists.
            if (AttratiItem.scaleType == "SG")
            {
                killWeightThread();// 关闭循环读取秤线程
            }
            else
            {
                if (sHelper != null)
                {
                    sHelper.ReleaseResourse(); //断开秤连接
                }
            }
            //杀死当前进程
            Environment.Exit(0);
        }
        //取消称重商品
        private void btnWeightCancel_Click(object sender, EventArgs e)
        {
            // Acts only while panelProduct is visible, and pModel is checked before dcModel. With
            // pModel set, both quantity boxes reset to "0", the panel is hidden, pModel is cleared
            // and the customer screen's product panel is hidden by passing null. With only dcModel
            // set, cancelling is refused with a tip.
            if (panelProduct.Visible && pModel != null)
            {
                txtQuantity.Text = "0";
                txtDeliveryQuantity.Text = "0";
                panelProduct.Visible = false;
                pModel = null;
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
            else if (panelProduct.Visible && dcModel != null)
            {
                MessageUtil.ShowMessageBox("当前正在进行自动配送,不能取消!", "提示信息", MsgBoxType.Tip);
            }
        }
        /// <summary>
        /// 缺货
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeightShortage_Click(object sender, EventArgs e)
        {
            try
            {
                // dimList is created on first use, so a shortage can be the first row added.
                if (dimList == null)
                {
                    dimList = new List<DeliveryItemDtlModel>();
                }
                // A row is built from pModel when it is set; otherwise it is built from dcModel.
                if (pModel != null)
                {

                    // A product without a primary unit stops the method before any row is added or
                    // any data is cleared.
                    if (string.IsNullOrEmpty(pModel.PRIMARY_UNIT))
                    {
                        MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Tip);
                        return;
                    }
                    // The shortage row has zero QUANTITY and zero DELIVERY_QUANTITY, and its MEMO
                    // is "缺货". Null prices become 0, and MINOR_QUANTITY comes from the minquantity
                    // field cast to decimal.
                    DeliveryItemDtlModel ditem = new DeliveryItemDtlModel()
                    {
                        PRODUCT_ID = pModel.PRODUCT_ID,
                        PRICE = Convert.ToDecimal(pModel.DELIVERY_PRICE.GetValueOrDefault()),
                        PRICE1 = Convert.ToDecimal(pModel.DELIVERY_PRICE_1.GetValueOrDefault()),
                        QUANTITY = 0M,
                        MINOR_QUANTITY = (decimal)minquantity,
                        DELIVERY_QUANTITY = 0M,
                        PRODUCT_NAME = pModel.PRODUCT_NAME,
                        PRIMARY_UNIT = pModel.PRIMARY_UNIT,
                        MEMO = "缺货"
                    };
                    dimList.Add(ditem);
                    clearData();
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
                    panelProduct.Visible = false;
                }
                else
                {
                    // The dcModel row also carries BASE_LINE_NO and BASE_ENTRY from that item.
                    // Marking dcModel.SIGN true sets the flag that NotSingleReturn_Click later
                    // clears.
                    if (dcModel != null)
                    {
                        if (string.IsNullOrEmpty(dcModel.SALE_UNIT))
                        {
                            MessageUtil.ShowMessageBox("请联系管理员维护商品单位信息.", "提示信息", MsgBoxType.Tip);
                            return;
                        }
                        DeliveryItemDtlModel ditem = new DeliveryItemDtlModel()
                        {
                            PRODUCT_ID = dcModel.PRODUCT_ID,
                            PRICE = Convert.ToDecimal(dcModel.DELIVERY_PRICE.GetValueOrDefault()),
                            PRICE1 = Convert.ToDecimal(dcModel.DELIVERY_PRICE_1.GetValueOrDefault()),
                            QUANTITY = 0M,
                            MINOR_QUANTITY = (decimal)minquantity,
                            DELIVERY_QUANTITY = 0M,
                            PRODUCT_NAME = dcModel.PRODUCT_NAME,
                            PRIMARY_UNIT = dcModel.SALE_UNIT,
                            BASE_LINE_NO = dcModel.LINE_NO,
                            BASE_ENTRY = dcModel.DOC_ID,
                            MEMO = "缺货"
                        };
                        dimList.Add(ditem);
                        dcModel.SIGN = true;
                        clearData();
                    }
                    // deliveryData runs on this path even when dcModel is null.
                    deliveryData();
                }
                // Both paths rebind the grid, focus the last row (the new one) and call
                // saveDeliveryCommandItem. These steps also run when no row was added; an empty
                // grid then gives a focused handle of -1.
                gvData.RefreshData();
                gcData.DataSource = dimList;
                gvData.FocusedRowHandle = gvData.RowCount - 1;
                saveDeliveryCommandItem();
                if (subScreen == "1")
                {
                    if (customerScreen != null)
                    {
                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }
                }
                else
                {
                    if (subCustomerScreen != null)
                    {
                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }
                }
                // The plan grid scrolls only when its focused handle is above 8, and the top row
                // becomes handle minus 7. Example: handle 12 gives top row 5, so the focused row
                // is the eighth row shown.
                if (gvDataPlan.RowCount > 0)
                {
                    if (gvDataPlan.FocusedRowHandle > 8)
                    {
                        gvDataPlan.TopRowIndex = gvDataPlan.FocusedRowHandle - 7;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error goes to LogHelpler as well as to createLog, so it is logged twice.
                LogHelpler.WriteLog("btnWeightShortage_Click" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MsgBoxType.Tip);
                createLog(ex);
            }
        }
        /// <summary>
        /// texts records which quantity box the keypad targets; 1 means txtQuantity.
        /// </summary>
        private void quantity_Click(object sender, EventArgs e)
        {
            texts = 1;
        }
        /// <summary>
        /// 2 targets txtDeliveryQuantity; number_Click and btnClear_Click treat any value other
        /// than 1 the same way.
        /// </summary>
        private void deliveryquantity_Click(object sender, EventArgs e)
        {
            texts = 2;
        }
        /// <summary>
        /// The target box is focused before SendKeys, because SendKeys types into whichever control
        /// has focus. The button's own caption is sent as the keys. The sender must be a
        /// SimpleButton, or the cast throws InvalidCastException.
        /// </summary>
        private void number_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                txtQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton con = (DevExpress.XtraEditors.SimpleButton)sender;
                System.Windows.Forms.SendKeys.Send(con.Text);
            }
            else
            {
                txtDeliveryQuantity.Focus();
                DevExpress.XtraEditors.SimpleButton con = (DevExpress.XtraEditors.SimpleButton)sender;
                System.Windows.Forms.SendKeys.Send(con.Text);
            }
        }
        /// <summary>
        /// The backspace goes to whatever control has focus; texts is not consulted here.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("{BACKSPACE}");
        }
        /// <summary>
        /// Clear empties the quantity box, but the delivery quantity box is set to "1" rather than
        /// emptied.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (texts == 1)
            {
                txtQuantity.Text = string.Empty;
            }
            else
            {
                txtDeliveryQuantity.Text = "1";
            }
        }
    }

}
