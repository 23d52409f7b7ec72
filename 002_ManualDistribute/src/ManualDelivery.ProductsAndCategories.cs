/*
 * Handles the manual delivery form's button and close events: clearing the whole order, paging
 * product buttons by category, choosing a store, zeroing the scale, choosing a product to weigh,
 * and shutting down. The handlers share form state: the store (psm), the product being weighed
 * (pm), the loaded product list (proList) with its paging counters, the delivery list (dimList)
 * and the delivery command models. The customer display is customerScreen when subScreen is "1"
 * and subCustomerScreen otherwise, and every handler updates only that one. A store must be chosen
 * before a product can be chosen, because btnProduct_Click rejects a null psm. Choosing a store
 * also loads the first category's products.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ManualDistribute.BLL;
using MES.WMS.Common.SPMES_PTL_API;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.UI;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;
using IND880.Advance.APIClient;
using Newtonsoft.Json;
#endregion

namespace ManualDistribute
{
    /// <summary>
    ///     手工配送明细窗口.
    /// </summary>
    public partial class ManualDelivery : BaseForm
    {
        #region 清除数据.

        /// <summary>
        ///     整笔清空事件.
        /// </summary>
        /// <param name="sender"> obj </param>
        /// <param name="e"> e 事件参数 </param>
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            // Any exception from the steps below, including scale or PTL calls, is shown in a
            // message box instead of being thrown.
            try
            {
                // The handler only acts when the grid has rows; with an empty grid it returns
                // without asking anything.
                if (gvData.RowCount > 0)
                {
                    // Both branches run the same reset sequence and differ only in how the scale
                    // is cleared: send_zero for scale type "SG", sHelper.ClearScale otherwise. A
                    // change to the sequence must be made in both branches.
                    if (AttratiItem.scaleType == "SG")
                    {
                        // Nothing is reset unless the operator confirms with OK.
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            // The list is cleared in place, so the DeliveryBindData calls below
                            // receive the same list object, now empty.
                            if (dimList != null)
                            {
                                dimList.Clear();
                            }
                            gcData.DataSource = null;
                            lblStoreName.Text = "";
                            clearData();
                            // With psm null, btnProduct_Click refuses products until a store is
                            // chosen again.
                            psm = null;
                            dmodel = null;
                            dbm = null;

                            // Weighing counts as on unless IS_WEIGHT is exactly "N"; a null or
                            // empty value counts as on.
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                int WriteToScale = send_zero();
                            }
                            // Temporary delivery data is removed together with the in-memory list.
                            deleteTemp();
                            lblBoxDeviationMessage.Text = "";

                            // Only the display that subScreen selects is reset: it gets no
                            // product, an empty store name, the emptied list and no plan.
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ShowPorductPanl(null);
                                    customerScreen.StoreData("");
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    customerScreen.PlanBindData(null, 0);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(null);
                                    subCustomerScreen.StoreData("");
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    subCustomerScreen.PlanBindData(null, 0);
                                }
                            }
                            // Dropping the command header means the next category load sends an
                            // empty DOC_ID to DbBLL.ProductData.
                            if (deliveryCommandHeaderModel != null)
                            {
                                deliveryCommandHeaderModel = null;
                            }

                            if (deliveryCommandItemModel != null)
                            {
                                deliveryCommandItemModel = null;
                            }

                            // 固定去皮按钮的显示.
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                // The tare button and labels go back to their default text and
                                // colours only when the button does not already show the default
                                // text.
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack; //偏蓝一点的颜色
                            }
                            // The stored tare weight is reset along with the rest of the order.
                            tWeight = 0;

                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // The carry-box checkbox is re-enabled only when weighing is on.
                                cbCarryBox.Enabled = true;
                            }

                            // The PTL controller is disconnected only when an IP is configured,
                            // and isNotOpen is set to record that the connection is closed.
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                                AttrClass.isNotOpen = true;
                            }
                        }
                    } else 
                    {
                        // This branch runs the same confirmed reset as the "SG" branch, except
                        // that the scale is cleared through sHelper.
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            if (dimList != null)
                            {
                                dimList.Clear();
                            }
                            gcData.DataSource = null;
                            lblStoreName.Text = "";
                            clearData();
                            psm = null;
                            dmodel = null;
                            dbm = null;

                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // sHelper is not null-checked here; if it is null the exception
                                // goes to the catch and the steps after it are skipped.
                                sHelper.ClearScale();
                            }
                            deleteTemp();
                            lblBoxDeviationMessage.Text = "";
                            
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ShowPorductPanl(null);
                                    customerScreen.StoreData("");
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    customerScreen.PlanBindData(null, 0);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(null);
                                    subCustomerScreen.StoreData("");
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    subCustomerScreen.PlanBindData(null, 0);
                                }
                            }
                            if (deliveryCommandHeaderModel != null)
                            {
                                deliveryCommandHeaderModel = null;
                            }

                            if (deliveryCommandItemModel != null)
                            {
                                deliveryCommandItemModel = null;
                            }

                            // 固定去皮按钮的显示.
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack; //偏蓝一点的颜色
                            }
                            tWeight = 0;

                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                cbCarryBox.Enabled = true;
                            }

                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                                AttrClass.isNotOpen = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown and the form stays in whatever partial state it
                // had reached.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }
        #endregion

        #region 商品二级属性构造

        /// <summary>
        /// The next page is loaded only while currentPage is below pageNumber. For example, with 25
        /// products and a page size of 10 there are 3 pages, so on page 3 nothing happens.
        /// productLoad takes the target page as an argument, so it is called before the counter is
        /// incremented.
        /// </summary>
        private void btnProductDown_Click(object sender, EventArgs e)
        {
            if (currentPage < pageNumber)
            {
                productLoad(currentPage + 1, pageSize);
                currentPage++;
            }
        }

        /// <summary>
        /// The sender is cast to SoundButton; its Text is the category label and its Tag is the
        /// category id passed to ProductData. Both must be non-empty or the click does nothing.
        /// </summary>
        private void btnCategory_Click(object sender, EventArgs e)
        {
            var sb = (SoundButton)sender;
            var strLid1 = sb.Text;
            var strLid2 = (string)sb.Tag;

            if (!string.IsNullOrEmpty(strLid1) && !string.IsNullOrEmpty(strLid2))
            {
                // Every control in panel_category is cast to SimpleButton and ordered by the
                // number after '_' in its Name. A control of another type, or a name without a
                // numeric suffix, throws.
                var buttons = panel_category.Controls.Cast<SimpleButton>().OrderBy(sb1 => { var strIndex = sb1.Name.Split('_')[1]; return int.Parse(strIndex); });

                foreach (var btn in buttons)
                {
                    // All category buttons are reset to blue first, so only the clicked one ends
                    // up light green.
                    btn.Appearance.BackColor = Color.DeepSkyBlue;
                    btn.Appearance.BorderColor = Color.DeepSkyBlue;
                }
                sb.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                sb.Appearance.BorderColor = Color.FromArgb(128, 255, 128);

                ReturnBaseModel rbm;
                // Without a chosen store, ProductData receives an empty store id.
                string psStoreId = "";
                if (psm != null)
                {
                    psStoreId = psm.PRODUCT_STORE_ID;
                }

                // prType "2" marks the request as delivery mode for ProductData.
                string prType = "2"; //操作模式为配送
                // The DOC_ID of the current delivery command is passed only when a command header
                // exists; otherwise an empty string is passed.
                if (deliveryCommandHeaderModel == null)
                {
                    rbm = DbBLL.ProductData(strLid2, psStoreId, prType, scaleId, "", ref proList);
                }
                else
                {
                    rbm = DbBLL.ProductData(strLid2, psStoreId, prType, scaleId, deliveryCommandHeaderModel.DOC_ID, ref proList);
                }
                // Paging is reset before the result is checked. If the flag is not "S", pageNumber
                // stays 0, so btnProductDown does nothing, and the product buttons keep their
                // previous contents because productLoad is not called.
                pageNumber = 0;
                currentPage = 1;
                if (rbm.flag == "S")
                {
                    if (proList != null && proList.Count > 0)
                    {
                        var count = proList.Count();
                        // The page count is a ceiling division: 25 products with a page size of 10
                        // gives 25 / 10 = 2, and the remainder of 5 adds a third page.
                        pageNumber = count / pageSize;

                        if (proList.Count % pageSize > 0)
                        {
                            pageNumber++;
                        }
                    }
                    // The first page is loaded even when the list is empty; in that case every
                    // product button is blanked.
                    productLoad(currentPage, pageSize);
                }
            }
        }

        /// <summary>
        /// Fills the product buttons with one page of proList. For example, cPage 2 with pSize 10
        /// skips the first 10 products and takes the next 10.
        /// </summary>
        private void productLoad(int cPage, int pSize)
        {
            var data = proList.Skip((cPage - 1) * pSize).Take(pSize).ToList();

            // Buttons are ordered by the numeric suffix of their Name, which also serves as the
            // 1-based position of the product on the page.
            var buttons = panel_productList.Controls.Cast<SimpleButton>().OrderBy(sb => { var strIndex = sb.Name.Split('_')[1]; return int.Parse(strIndex); }).ToList();

            foreach (var sb in buttons)
            {
                // All buttons are blanked first, so a short page leaves no names from the previous
                // page on the later buttons.
                sb.Text = string.Empty;
                sb.Tag = string.Empty;
            }

            if (data != null && data.Any())
            {
                foreach (var sb in buttons)
                {
                    // A button whose suffix is greater than the number of products on this page
                    // stays blank. With a page of 5 products, buttons _1 to _5 are filled and the
                    // rest stay empty.
                    var idx = Convert.ToInt32(sb.Name.Split('_')[1]);

                    if (idx <= data.Count())
                    {
                        sb.Text = data[idx - 1].PRODUCT_NAME;
                        sb.Tag = data[idx - 1].PRODUCT_ID;

                        // currentPageNumber is incremented once for each filled button, across
                        // every call.
                        currentPageNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// Moves back one page, never below page 1, loading the page before the counter is
        /// decremented.
        /// </summary>
        private void btnProductUp_Click(object sender, EventArgs e)
        {
            if (currentPage > 1)
            {
                productLoad(currentPage - 1, pageSize);
                currentPage--;
            }
        }
        #endregion

        #region 关闭窗口.

        /// <summary>
        /// On close, the chosen customer display is closed, then the scale resources are released:
        /// the weight thread is stopped for scale type "SG", otherwise sHelper is released.
        /// </summary>
        private void ManualDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (subScreen == "1")
            {
                if (customerScreen != null)
                {
                    customerScreen.CloseForm();
                }
            }
            else
            {
                if (subCustomerScreen != null)
                {
                    subCustomerScreen.CloseForm();
                }
            }
            if (AttratiItem.scaleType == "SG")
            {
                this.killWeightThread();
            } else
            {
                if(sHelper != null)
                {
                    sHelper.ReleaseResourse();
                }
            }
           
            // Environment.Exit(0) ends the whole process, not just this form.
            Environment.Exit(0);
        }
        #endregion

        #region 门店选择.

        /// <summary>
        /// The store cannot be changed once delivery rows exist in the grid.
        /// </summary>
        private void btnChoiceStore_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvData.RowCount > 0)
                {
                    MessageUtil.ShowMessageBox("已开始配送,不能选择门店!", "提示信息");
                    return;
                }

                // The dialog's results are read from StoreList's static members (date, mode and
                // type codes) and from the instance's psm.
                var storeList = new StoreList();
                storeList.ShowIcon = false;
                storeList.ShowInTaskbar = false;
                if (DialogResult.OK == storeList.ShowDialog())
                {
                    // A new store drops the current delivery command, so the next product load has
                    // no DOC_ID.
                    if (deliveryCommandHeaderModel != null)
                    {
                        deliveryCommandHeaderModel = null;
                    }
                    if (deliveryCommandItemModel != null)
                    {
                        deliveryCommandItemModel = null;
                    }

                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.PlanBindData(null, 0);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.PlanBindData(null, 0);
                        }
                    }
                    // label30 receives StoreList.md; btnProduct_Click rejects an empty label30
                    // with a message that the business date cannot be empty.
                    label30.Text = StoreList.md;
                    label7.Text = StoreList.DMode.FX_NAME; // 模式名称.
                    DMode = StoreList.DMode.FX_CODE; //配送类别(正常配送,退货配送,VMI配送).
                    cbtypeValue = StoreList.cbtypeMode.FX_CODE; //配送类型.
                    cbModeValue = StoreList.cbModeMode.FX_CODE; //配送方式.
                    cbPlanValue = StoreList.cbPlanMode.FX_CODE; //计划类型.
                    cbChargingValue = StoreList.cbChargingMode.FX_CODE; //计费方式.
                    psm = storeList.psm; // 门店实体类.
                    // Store status, store type and brand codes are each translated by
                    // getStoreStatus using a lookup key, and the results are shown in parentheses
                    // after the store name.
                    storeStatusId = getStoreStatus("1041", psm.STORE_STATUS_ID);
                    productStoreTypeId = getStoreStatus("1040", psm.PRODUCT_STORE_TYPE_ID);
                    brandCode = getStoreStatus("1003", psm.BRAND_CODE);
                    lblStoreName.Text = psm.STORE_NAME + "(" + productStoreTypeId + "," + storeStatusId + "," + brandCode + ")";

                    // The first category button is clicked in code so that products for the new
                    // store load at once. If btncategory_0 has empty Text or Tag, nothing is
                    // loaded.
                    btnCategory_Click(btncategory_0, null);

                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            // The chosen customer display shows the new store name with an empty
                            // delivery list and no plan.
                            customerScreen.StoreData(psm.STORE_NAME);
                            customerScreen.DeliveryBindData(null, 0);
                            customerScreen.PlanBindData(null, 0);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.StoreData(psm.STORE_NAME);
                            subCustomerScreen.DeliveryBindData(null, 0);
                            subCustomerScreen.PlanBindData(null, 0);
                        }
                    }
                    // Any delivery list and temporary data from before the store change are
                    // discarded.
                    if (dimList != null)
                    {
                        dimList.Clear();
                    }
                    gcData.DataSource = null;
                    deleteTemp();
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }
        #endregion

        #region 设备选择.

        /// <summary>
        /// Zeroes the scale through sHelper. If the helper, its client, the connection, the
        /// terminal or the current scale is missing, the handler returns without any message.
        /// </summary>
        private void btnChoiceFacility_Click(object sender, EventArgs e)
        {
            try
            {
                if(this.sHelper == null)
                {
                    return;
                }

                if(this.sHelper == null)
                {
                    return;
                }
                if(this.sHelper.m_Client == null)
                {
                    return;
                }
                if (!this.sHelper.m_Client.IsConnected)
                {
                    return;
                }
                if(this.sHelper.m_Client.Terminal == null)
                {
                    return;
                }
                if (this.sHelper.m_Client.Terminal.CurrentScale == null)
                {
                    return;
                }
                // After zeroing, the stored tare weight and its label are reset to 0.
                sHelper.ZeroScale();
                tWeight = 0;
                lblTaraW.Text = "0.000";
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }
        #endregion

        #region 选择商品.
        /// <summary>
        /// Makes the clicked product the one being weighed (pm) and sets up the weight or quantity
        /// input for it.
        /// </summary>
        private void btnProduct_Click(object sender, EventArgs e)

        { 
            // value is written as the delivery price, so prices and amounts below are computed
            // with a price of 1.
            int value = 1;
            try
            {
                // A blank button, one with no product on the current page, is ignored.
                if (string.IsNullOrEmpty(((SimpleButton)sender).Text))
                {
                    return;
                }
                if (psm == null)
                {
                    MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MsgBoxType.OK);
                    return;
                }
                if (label30.Text == "")
                {
                    MessageUtil.ShowMessageBox("业务日期不能为空", "提示信息", MsgBoxType.OK);
                    return;
                }

                // When weighing is on and the scale type is not "SG", a product cannot be chosen
                // until sHelper exists.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType != "SG")
                    {
                        if (sHelper == null)
                        {
                            MessageUtil.ShowMessageBox("请查看配送秤是否开启.", "提示信息");
                            return;
                        }
                    }

                }

                // A non-null pm means a product is already being weighed. The else branch tells
                // the operator to confirm or cancel it first, and pm is left unchanged.
                if (pm == null)
                {
                    var productId = ((SimpleButton)sender).Tag.ToString();
                    // The product is found in proList by the id in the button's Tag; if no product
                    // matches, the click does nothing.
                    pm = proList.FirstOrDefault(p => p.PRODUCT_ID.Equals(productId));
                    if (pm != null)
                    {
                        List<ProductStoreIsEnableModel> psieList = null;
                        // A failed enablement query shows its message and clears pm, so another
                        // product can be chosen.
                        var rbm = DbBLL.ProductIsEnableData(psm.PRODUCT_STORE_ID, pm.PRODUCT_ID, ref psieList);
                        if (!rbm.flag.Equals("S"))
                        {
                            MessageUtil.ShowMessageBox(rbm.msg, "提示信息");
                            pm = null;
                            return;
                        }
                        // The product counts as enabled for the store only when the first returned
                        // record has a non-empty IS_PS other than "N" (case-insensitive). An empty
                        // result or an empty IS_PS is rejected, and pm is cleared.
                        if (psieList != null && psieList.Count > 0 && !string.IsNullOrEmpty(psieList[0].IS_PS) && !psieList[0].IS_PS.ToUpper().Equals("N"))
                        {
                        }
                        else
                        {
                            MessageUtil.ShowMessageBox("商品" + pm.PRODUCT_NAME + "在配送门店没有启用,不能配送", "提示信息");
                            pm = null;
                            return;
                        }

                        // Both delivery prices become 1, so the amount equals the current weight:
                        // a weight label of "2.345" gives a price of 1 and an amount of 2.345,
                        // rounded to 3 decimals.
                        pm.DELIVERY_PRICE = value; ;
                        pm.DELIVERY_PRICE_1 = value; ;
                        lblProductName.Text = pm.PRODUCT_NAME;
                        lblPrice.Text = Math.Round((pm.DELIVERY_PRICE ?? 0), 2) + "";
                        lblAmount.Text = Math.Round(Convert.ToDecimal(lblProductWeight.Text) * (pm.DELIVERY_PRICE ?? 0), 3) + "";
                        panelProduct.Visible = true; //显示商品明细
                        txtDeliveryQuantity.Text = "1"; //默认数量为1 

                        //获取商品装箱方式(常规 非常规)
                        getProductShipmentBoxType(pm.PRODUCT_ID);

                        // Products whose primary unit is "WT_kg" follow the weight path; all other
                        // units take the quantity input below.
                        if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // When both conversion flags are "Y" and quantityStr is positive,
                                // the fixed quantity is shown in a disabled quantity box instead
                                // of the weight label.
                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    lblProductWeight.Visible = false;//设置单位 参数
                                    txtQuantity.Visible = true;
                                    txtQuantity.Text = quantityStr.ToString();
                                    txtQuantity.Enabled = false;
                                    txtDeliveryQuantity.Text = ("1");
                                    txtDeliveryQuantity.Focus();
                                }
                                else
                                {
                                    lblProductWeight.Visible = true; //显示重量
                                    txtQuantity.Visible = false;//设置单位 参数
                                    txtDeliveryQuantity.Text = "1";
                                    txtDeliveryQuantity.Focus();
                                }
                            }
                            // With weighing off, a kg product's quantity is typed in by hand using
                            // a fixed-point mask, so decimal quantities are accepted.
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                //显示数量
                                txtQuantity.Visible = true;
                                lblProductWeight.Visible = false;//设置单位 参数
                                txtQuantity.Properties.Mask.EditMask = "f";  //数量直接输
                                txtDeliveryQuantity.Text = "1";
                                txtQuantity.Enabled = true;
                                txtQuantity.Text = null;
                                txtQuantity.Focus();
                            }
                        }
                        else
                        {
                            //显示数量
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // With weighing off, products not measured in kg use an integer
                                // mask.
                                txtQuantity.Properties.Mask.EditMask = "d";
                            }
                            else
                            {
                                txtQuantity.Text = "";
                            }
                            txtQuantity.Visible = true;
                            txtQuantity.Text = null;
                            txtQuantity.Enabled = true;
                            lblProductWeight.Visible = false;
                            txtQuantity.Focus();
                        }

                        // The chosen product is also shown on the customer display that subScreen
                        // selects.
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
                else
                {
                    // pm is already set, so the operator is named the product in progress.
                    MessageUtil.ShowMessageBox("当前正在称重[" + pm.PRODUCT_NAME + "],请先确认或取消.", "提示信息", MsgBoxType.OK);
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
            //重新出现界面之后
            if(txtQuantity.Visible.Equals(false))
            {
                // texts becomes 2 when the quantity box is hidden (the weight label shows) and 1
                // otherwise. This runs after a normal finish or a caught exception, but not after
                // the early returns inside the try.
                texts = 2;
            } else
            {
                texts = 1;
            }
        }
        #endregion
    }
}
