/*
 * Runs a delivery sorting screen. queryYiData fills the sorted grid from a JSON reply.
 * deliveryData takes the first unsorted plan item and sets up the product panel, quantity boxes
 * and weight display. btnAddProduct_Click lets staff pick a product by hand while no automatic
 * delivery runs. Both grids page the same way: FocusedRowChanged handlers work out the total and
 * current page from the focused row, and the page buttons move focus by pages. The fields dcModel,
 * pModel, productM, dimList and commandItems carry state between handlers, and an optional
 * customer screen mirrors grid focus and the current product.
 */
using IND880.Advance.APIClient;
using IND880.Advance.APIClient.APIServiceReference;
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule.DLL;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;


namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        /// <summary>
        /// Rebuilds dimList from the JSON array under "data" and binds it to gcData. A field is
        /// copied only when its text is non-empty, so empty values keep the model's defaults. Note
        /// that tareQuantity is stored in RETURN_QUANTITY.
        /// </summary>
        public void queryYiData(JObject jo)
        {
            try
            {
                // A fresh list is made on every call, so the grid never keeps rows from an earlier
                // query.
                dimList = new List<DeliveryItemDtlModel>();
                dimList.Clear();
                // "data" must hold a JSON array. If the key is missing, indexing gives null,
                // ToString throws, and the catch below shows the failure tip.
                List<JObject> jos = JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
                if (jos != null && jos.Count > 0)
                {
                    foreach (JObject j in jos)
                    {
                        DeliveryItemDtlModel pgm = new DeliveryItemDtlModel();
                        // Every key must be present in each element. A missing key makes the
                        // indexer return null, which throws here or on a later field and abandons
                        // the whole query.
                        if (!string.IsNullOrEmpty(j["productName"].ToString()))
                        {
                            pgm.PRODUCT_NAME = j["productName"].ToString();
                        }
                        if (!string.IsNullOrEmpty(j["quantity"].ToString()))
                        {
                            // Convert.ToDecimal parses with the current culture. Text that is not
                            // a number throws, and then gcData stays bound to the list from the
                            // previous call.
                            pgm.QUANTITY = Convert.ToDecimal(j["quantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["deliveryQuantity"].ToString()))
                        {
                            pgm.DELIVERY_QUANTITY = Convert.ToDecimal(j["deliveryQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["minorQuantity"].ToString()))
                        {
                            pgm.MINOR_QUANTITY = Convert.ToDecimal(j["minorQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["productId"].ToString()))
                        {
                            pgm.PRODUCT_ID = j["productId"].ToString();
                        }
                        if (!string.IsNullOrEmpty(j["tareQuantity"].ToString()))
                        {
                            pgm.RETURN_QUANTITY = Convert.ToDecimal(j["tareQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["weight"].ToString()))
                        {
                            pgm.WEIGHT = Convert.ToDecimal(j["weight"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["primaryUnit"].ToString()))
                        {
                            pgm.PRIMARY_UNIT = j["primaryUnit"].ToString();
                        }
                        if (!string.IsNullOrEmpty(j["yhQuantity"].ToString()))
                        {
                            pgm.YH_QUANTITY = Convert.ToDecimal(j["yhQuantity"].ToString());
                        }

                        if (!string.IsNullOrEmpty(j["boxId"].ToString()))
                        {
                            // boxId and lineNo go through Convert.ToInt32, so text with a decimal
                            // part such as "2.0" throws and sends control to the catch.
                            pgm.BOX_ID = Convert.ToInt32(j["boxId"].ToString());
                        }
                        if (!string.IsNullOrEmpty(j["lineNo"].ToString()))
                        {
                            pgm.LINE_NO = Convert.ToInt32(j["lineNo"].ToString());
                        }
                        dimList.Add(pgm);
                    }
                    // The grid is bound to the new list object, so later edits to dimList show
                    // after RefreshData.
                    gcData.DataSource = dimList;
                    gvData.RefreshData();
                    // Focuses the last sorted row. For example, 12 rows give handle 11. When the
                    // handle changes, gvData_FocusedRowChanged recomputes the paging and pushes
                    // dimList to the customer screen.
                    gvData.FocusedRowHandle = gvData.RowCount - 1;
                }
                else
                {
                    // A null or empty array clears the grid instead of showing stale rows.
                    gcData.DataSource = null;
                    gvData.RefreshData();
                }
            }
            catch (Exception ex)
            {
                logger.Error("已分拣查询异常：" + ex.Message);
                TipsDialog.show("提示信息", "查询已分拣商品失败！");
                // The countdown and timer are set after show, because they act on the dialog
                // instance that show creates.
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Selects the next plan item to sort: the first entry in commandItems whose SIGN is false.
        /// It loads that item into the product panel and focuses its row in the plan grid. When
        /// nothing is pending, it hides the panel and focuses the last plan row.
        /// </summary>
        private void deliveryData() {
            try {
                if (commandItems != null && commandItems.Count > 0)
                {
                    this.dcModel = commandItems.FirstOrDefault(p => !p.SIGN);
                   if(this.dcModel!= null) 
                    { 
                        // Clearing pModel marks the panel as holding a plan item.
                        // btnAddProduct_Click checks for dcModel set with pModel null and refuses
                        // a manual add in that state.
                        this.pModel = null;
                        // productM is a separate copy holding only name, ID and both prices. It is
                        // the object sent to the customer screen below.
                        productM = new ProductModel();
                        productM.PRODUCT_NAME = this.dcModel.PRODUCT_NAME;
                        productM.PRODUCT_ID = this.dcModel.PRODUCT_ID;
                        productM.DELIVERY_PRICE = this.dcModel.DELIVERY_PRICE;
                        productM.SALE_PRICE = this.dcModel.SALE_PRICE;
                        this.lblProductName.Text = this.dcModel.PRODUCT_NAME;
                        // A null price shows as 0, and other prices are rounded to two places. For
                        // example, 3.456 shows as "3.46".
                        this.lblPrice.Text = Math.Round(this.dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        // A null MINOR_QUANTITY reaches Convert.ToInt32 as a null object and
                        // becomes 0.
                        minquantity = Convert.ToInt32(this.dcModel.MINOR_QUANTITY);
                        //要货设置称量只输最小单位数量,自动变重量
                        if (!string.IsNullOrEmpty(dpm.PSC_CONVER) && dpm.PSC_CONVER.Equals("Y"))
                        {
                            // When PSC_CONVER is "Y", the count starts at 0 so staff key in the
                            // minor-unit quantity themselves.
                            txtDeliveryQuantity.Text = "0";
                        }
                        else 
                        {
                            // Otherwise the count defaults to MINOR_QUANTITY with no decimals, or
                            // "1" when it is null. For example, 3.00 becomes "3". The change
                            // handler is then called directly, so its dependent values are
                            // recomputed even when the text did not change.
                            this.txtDeliveryQuantity.Text = this.dcModel.MINOR_QUANTITY == null ? "1" : Convert.ToDecimal(this.dcModel.MINOR_QUANTITY).ToString("f0");
                            txtDeliveryQuantity_EditValueChanged(null, null);
                        }
                        logger.Info("要货商品:" + this.dcModel.PRODUCT_NAME + "要货数量minor:" + this.dcModel.MINOR_QUANTITY.ToString()
                        + "分拣类型:" + this.dcModel.PACK_TYPE + "转换系数" + this.dcModel.PACK_WEGIHT.ToString()
                        + "要货YH:" + this.dcModel.YH_QUANTITY.ToString());
                        // Items sold by kilogram take the weighed branch. PACK_TYPE "1" means the
                        // weight is typed into txtQuantity under a decimal mask. Other pack types
                        // show the scale weight label, except in keypad mode (IS_WEIGHT "N").
                        if (!string.IsNullOrEmpty(this.dcModel.SALE_UNIT) && this.dcModel.SALE_UNIT.Equals("WT_kg"))
                        {
                            if (this.dcModel.PACK_TYPE == "1")
                            {
                                txtQuantity.Properties.Mask.EditMask = "f";
                                this.lblProductWeight.Visible = false;
                                this.txtQuantity.Visible = true;
                                this.txtQuantity.Enabled = true;
                                this.txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                //小键盘状态不要赋值
                                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    this.lblProductWeight.Visible = true;
                                    this.txtQuantity.Visible = false;
                                    this.txtDeliveryQuantity.Focus();
                                }
                                //小键盘状态进制输重量
                                if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    txtQuantity.Properties.Mask.EditMask = "f";
                                    // In keypad mode the weight box is prefilled with YH_QUANTITY
                                    // rounded to a whole number, for example 2.6 becomes "3". It
                                    // is "1" when YH_QUANTITY is null.
                                    this.txtQuantity.Text = this.dcModel.YH_QUANTITY == null ? "1" : Convert.ToDecimal(this.dcModel.YH_QUANTITY).ToString("f0");
                                    this.txtQuantity.Visible = true;
                                    this.lblProductWeight.Visible = false;
                                    this.txtQuantity.Enabled = true;
                                    this.txtDeliveryQuantity.Focus();
                                }
                            }
                        }
                        else
                        {
                            // Items not sold by kilogram get an integer mask, and txtQuantity is
                            // prefilled from YH_QUANTITY in both modes. The scale label is then
                            // hidden.
                            this.txtQuantity.Text = null;
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                txtQuantity.Properties.Mask.EditMask = "d";
                                this.txtQuantity.Text = this.dcModel.YH_QUANTITY == null ? "1" : Convert.ToDecimal(this.dcModel.YH_QUANTITY).ToString("f0");
                            }
                            else
                            {
                                this.txtQuantity.Text = "";
                                txtQuantity.Properties.Mask.EditMask = "d";
                                this.txtQuantity.Text = this.dcModel.YH_QUANTITY == null ? "1" : Convert.ToDecimal(this.dcModel.YH_QUANTITY).ToString("f0");
                            }
                            this.txtQuantity.Visible = true;
                            this.txtQuantity.Enabled = true;
                            this.lblProductWeight.Visible = false;
                            this.txtDeliveryQuantity.Focus();
                        }
                    }else
                    {
                        // When no item is pending, productM is cleared so the customer screen
                        // below is sent null.
                        productM = null;
                        this.panelProduct.Visible = false;
                    }
                    if (commandItems != null && commandItems.Count > 0) 
                    {
                        int c = commandItems.Count(p => !p.SIGN);
                        if (c > 0)
                        {
                            // GetRowHandle turns the list index into a grid row handle, so the
                            // right row gets focus even if the grid view reorders rows.
                            var index = commandItems.IndexOf(dcModel);
                            this.gvDataPlan.FocusedRowHandle = this.gvDataPlan.GetRowHandle(index);
                            
                            //指定位置下键
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                // When a controller address is set, SendNext runs on a new thread
                                // with the pending product ID. When nothing is pending, it is
                                // given an empty string instead.
                                Thread t1 = new Thread(SendNext);
                                t1.Start(dcModel.PRODUCT_ID);
                            }
                        }
                        else
                        {
                            this.gvDataPlan.FocusedRowHandle = gvDataPlan.RowCount - 1;
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                Thread t2 = new Thread(SendNext);
                                t2.Start("");
                            }
                        }
                        if (onLineSubCustomerScreen != null)
                        {
                            // Sends the plan list and the newly focused row to the customer screen
                            // after focus has moved.
                            onLineSubCustomerScreen.PlanBindData(commandItems,this.gvDataPlan.FocusedRowHandle);
                        } 
                    }
                }
                // The customer screen shows productM only while the panel is visible, and is sent
                // null otherwise.
                if (onLineSubCustomerScreen != null && this.panelProduct.Visible)
                {
                    this.onLineSubCustomerScreen.ShowPorductPanl(this.productM);
                }
                else if (onLineSubCustomerScreen != null)
                {
                    this.onLineSubCustomerScreen.ShowPorductPanl(null);
                }
            }
            catch (Exception e) {
                // Errors in this method are only logged, so the screen can be left partly updated.
                LogHelpler.WriteLog("deliveryData" + e.Message);
            }
            if (txtQuantity.Enabled.Equals(false))
            {
                texts = 2;
            }
            else
            {
                texts = 2;
            }
        }
        /// <summary>
        /// Hides the panel and empties both lists and grid bindings before data() runs, so no stale
        /// rows show while the reload happens.
        /// </summary>
        private void autoData() 
        {
            this.panelProduct.Visible = false;
            if (dimList != null)
                dimList.Clear();
            if (commandItems != null)
                commandItems.Clear();
            gcData.DataSource = null;
            gcDataPlan.DataSource = null;
            data();
        }

        /// <summary>
        /// Adds a product by hand through the OnLineProductChoice dialog. It then sets up the panel
        /// and quantity boxes for the chosen product the same way deliveryData does for plan items.
        /// </summary>
        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            int weight = 1;
            try
            {
                // Refuses when a plan item is on the panel (dcModel set, pModel null) or when the
                // start button's caption differs from its idle start caption.
                if ((this.panelProduct.Visible && this.dcModel != null && this.pModel ==null) || !this.btnStartDelivery.Text.Equals("开始自动配送"))  
                {
                        MessageUtil.ShowMessageBox("当前正在进行自动配送,请先停止!", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK, 30);
                        return;
                }
                //小键盘
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // Outside keypad mode, scales of type "SG" skip the tare check. Any other
                    // scale must report a weighing mode other than the enum's default value.
                    if (AttratiItem.scaleType == "SG")
                    {
                    }
                    else
                    {
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == default(enumScaleWeighingMode))
                        {
                            MessageUtil.ShowMessageBox("请先去皮!", "提示信息", MsgBoxType.MSG_BOX_TYPE_OK, 30);
                            return;
                        }
                    }
                }
                // A store must be chosen first. sdcModel and urlNet are passed to the chooser
                // dialog.
                if (this.sdcModel==null) {
                    MessageUtil.ShowMessageBox("请先选择门店", "提示信息", 5);
                    return;
                }
                OnLineProductChoice ospc = new OnLineProductChoice(sdcModel, urlNet);
                ospc.ShowIcon = false;
                ospc.ShowInTaskbar = false;
                DialogResult dr = ospc.ShowDialog();
                if (dr ==DialogResult.OK)
                {
                    if (ospc.pm != null)
                    {
                        // Resets the displayed quantity and weight. Clearing dcModel makes this a
                        // manual item, so the guard above no longer blocks a later add.
                        this.txtQuantity.Text = "0";
                        this.lblProductWeight.Text = "0.00";
                        pModel = ospc.pm;
                        this.txtDeliveryQuantity.Text ="1";
                        dcModel = null;
                        // Both delivery prices take the local value 1, so lblPrice shows "1".
                        pModel.DELIVERY_PRICE = (decimal)weight;
                        pModel.DELIVERY_PRICE_1 = (decimal)weight;
                        pModel.SALE_PRICE = pModel.SALE_PRICE;
                        this.panelProduct.Visible = true;
                        this.lblProductName.Text = this.pModel.PRODUCT_NAME;
                        this.lblPrice.Text = Math.Round(this.pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        // For manual picks the kilogram test uses PRIMARY_UNIT, while deliveryData
                        // tests SALE_UNIT.
                        if (!string.IsNullOrEmpty(this.pModel.PRIMARY_UNIT) && this.pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (this.pModel.PACK_TYPE == "1")
                            {
                                txtQuantity.Properties.Mask.EditMask = "f";
                                this.lblProductWeight.Visible = false;
                                this.txtQuantity.Visible = true;
                                this.txtQuantity.Enabled = true;
                                this.txtDeliveryQuantity.Focus();
                                var wei = Convert.ToDecimal(this.pModel.PACK_WEIGHT == null ? "0.00" : this.pModel.PACK_WEIGHT.ToString());
                                // The weight is pack weight times the count, with three decimals.
                                // The count is "1" at this point, so a PACK_WEIGHT of 0.5 gives
                                // "0.500", and a null pack weight gives "0.000".
                                this.txtQuantity.Text = (wei * Convert.ToInt32(txtDeliveryQuantity.Text)).ToString("f3");
                            }
                            else
                            {
                                //小键盘状态不要赋值
                                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    this.lblProductWeight.Visible = true;
                                    this.txtQuantity.Visible = false;
                                    this.txtDeliveryQuantity.Focus();
                                }
                                //小键盘状态进制输重量
                                if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    txtQuantity.Properties.Mask.EditMask = "f";
                                    // In keypad mode the weight box is prefilled with
                                    // PACK_QUANTITY, or "1.00" when that is null.
                                    this.txtQuantity.Text = this.pModel.PACK_QUANTITY == null ? "1.00" : this.pModel.PACK_QUANTITY.ToString();
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                txtQuantity.Properties.Mask.EditMask = "d";
                                this.txtQuantity.Text = this.pModel.PACK_QUANTITY == null ? "1.00" : this.pModel.PACK_QUANTITY.ToString();
                            }
                            else
                            {
                                this.txtQuantity.Text = "";
                                txtQuantity.Properties.Mask.EditMask = "d";
                                this.txtQuantity.Text = this.pModel.PACK_QUANTITY == null ? "1.00" : this.pModel.PACK_QUANTITY.ToString();
                            }
                            this.lblProductWeight.Visible = false;

                            this.txtQuantity.Visible = true;
                            this.txtQuantity.Enabled = true;
                            this.txtDeliveryQuantity.Focus();
                        }
                        if (onLineSubCustomerScreen != null)
                        {
                            // The customer screen gets the chosen product itself, not a copy like
                            // productM.
                            this.onLineSubCustomerScreen.ShowPorductPanl(ospc.pm);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any failure, including in the dialog, shows a retry message and is logged at
                // Debug level.
                MessageUtil.ShowMessageBox("预置键加载失败，请稍后再试！", "提示信息", 5);
                logger.Debug("预置键异常：" + ex.Message);
            }
            if (txtQuantity.Visible.Equals(false))
            {
                texts = 2;
            }
            else
            {
                texts = 2;
            }
        }
        /// <summary>
        /// Works out the page total and the current page, both rounded up. With pageS 10 and 23
        /// rows, pageT is 3. Focused handle 14 gives 15/10 = 1 plus a remainder, so currentP is 2.
        /// With no focused row (handle -1) the result is 0, which is raised to 1. pageS must be
        /// non-zero.
        /// </summary>
        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            pageT = this.gvData.RowCount / pageS;
            if (this.gvData.RowCount % pageS > 0)
            {
                pageT++;
            }
            currentP = (e.FocusedRowHandle + 1) / pageS;
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP++;
            }
            if (currentP == 0) {
                currentP = 1;
            }
            // Page Up is disabled on the first row and Page Down on the last, so a single row
            // disables both.
            if (e.FocusedRowHandle == 0)
            {
                this.btnDeliveryPUP.Enabled = false;
            }
            else {
                this.btnDeliveryPUP.Enabled = true;
            }
            if (e.FocusedRowHandle == this.gvData.RowCount - 1)
            {
                this.btnDeliveryPDown.Enabled = false;

            }
            else
            {
                this.btnDeliveryPDown.Enabled = true;
            } 
            if (onLineSubCustomerScreen != null)
            {
                // The customer screen mirrors the sorted list and its focus on every change.
                onLineSubCustomerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);
            }
        }

        /// <summary>
        /// With pageS 10, handle 14 (page 2) gives (2-1-0)*10 = 10, the first row of the current
        /// page. Handle 10 is already a page start, so flag is 1 and focus goes to 0, the previous
        /// page. On page 1 focus goes to row 0.
        /// </summary>
        private void btnDeliveryPUP_Click(object sender, EventArgs e)
        {
            if (currentP * pageS - pageS > 0)
            {
                int flag = 0;
                if (this.gvData.FocusedRowHandle % pageS == 0) { 
                    flag = 1 ;
                }
                this.gvData.FocusedRowHandle = (currentP-1-flag) * pageS;
            }
            else
            {
                this.gvData.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// Moves to the first row of the next page, currentP*pageS, or to the last row if that is
        /// past the end. With 23 rows, page 2 goes to 20 and page 3 goes to 22.
        /// </summary>
        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            if ((currentP-1) * pageS + pageS < this.gvData.RowCount)
            {
                this.gvData.FocusedRowHandle = (currentP - 1) * pageS + pageS;
            }
            else
            {
                this.gvData.FocusedRowHandle = this.gvData.RowCount - 1;
            }
        }

        /// <summary>
        /// Same rule as btnDeliveryPUP_Click, applied to the plan grid with pageSP and currentPP.
        /// </summary>
        private void btnPlanPUp_Click(object sender, EventArgs e)
        {
            if (currentPP * pageSP - pageSP > 0)
            {
                int flag = 0;
                if (this.gvDataPlan.FocusedRowHandle % pageSP == 0)
                {
                    flag = 1;
                }
                this.gvDataPlan.FocusedRowHandle = (currentPP - 1 - flag) * pageSP;
            }
            else
            {
                this.gvDataPlan.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// Same rule as btnDeliveryPDown_Click for the plan grid. With pageSP 10 and 15 rows, page
        /// 1 goes to row 10 and page 2 goes to row 14.
        /// </summary>
        private void btnPlanPDown_Click(object sender, EventArgs e)
        {
            if ((currentPP-1) * pageSP + pageSP < this.gvDataPlan.RowCount)
            {
                this.gvDataPlan.FocusedRowHandle = (currentPP-1) * pageSP + pageSP;
            }
            else
            {
                this.gvDataPlan.FocusedRowHandle = this.gvDataPlan.RowCount - 1;
            }
        }

        /// <summary>
        /// Paging for the plan grid works like gvData_FocusedRowChanged, but the customer screen is
        /// not updated here. deliveryData sends the plan list there itself.
        /// </summary>
        private void gvDataPlan_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            pageTP = this.gvDataPlan.RowCount / pageSP;
            if (this.gvDataPlan.RowCount % pageSP > 0)
            {
                pageTP++;
            }
            currentPP = (e.FocusedRowHandle + 1) / pageSP;
            if ((e.FocusedRowHandle + 1) % pageSP > 0)
            {
                currentPP++;
            }
            if (currentPP == 0)
            {
                currentPP = 1;
            }
            if (e.FocusedRowHandle == 0)
            {
                this.btnPlanPUp.Enabled = false;
            }
            else
            {
                this.btnPlanPUp.Enabled = true;
            }
            if (e.FocusedRowHandle == this.gvDataPlan.RowCount - 1)
            {
                this.btnPlanPDown.Enabled = false;

            }
            else
            {
                this.btnPlanPDown.Enabled = true;
            } 
        }

        /// <summary>
        /// Asks the server for delivery-note data for docId and prints it through a template method
        /// loaded from PrintTemplate.dll at run time.
        /// </summary>
        private void print(string docId) {
          try
            {
                StringBuilder strParam = new StringBuilder();
                // The JSON body is built by plain concatenation. docId and scaleId are inserted
                // unescaped, so they must not contain quotes or backslashes.
                strParam.Append("{\"docId\":\"" + docId + "\",\"scaleId\":\"" + scaleId + "\"}");
                string url = urlNet + "api/system/factory/delivery/print";
                string result = RestClient.postHttp(url, strParam.ToString());
                // The reply must be a JSON object carrying "msg". Anything else throws here or on
                // the next line and ends in the catch.
                JObject jo = (JObject)JsonConvert.DeserializeObject(result);
                string msg = jo["msg"].ToString();
                // Success is judged on the reply's code field being "0".
                if ("0".Equals(jo["code"].ToString()))
                {
                    printOrderData(jo);
                    // After printOrderData(jo) runs on the reply, printing only goes ahead when
                    // both headers and items are non-empty. boxItems is passed along as is.
                    if (headers.Count > 0 && items.Count > 0)
                    {
                        object print = null;
                        // Printing goes through DllInvoke with assembly, type and method names. A
                        // false result shows a failure message, and a null result shows nothing.
                        DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items,boxItems }, out print);
                        if (print != null)
                        {
                            if (!(bool)print)
                            {
                                MessageUtil.ShowMessageBox("打印失败.", 3);
                            }
                        }
                    }
                }
                else
                {
                    // A failed reply shows the server's own msg text in a stop-style box.
                    MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.MSG_BOX_TYPE_STOP, 5);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息", 5);
                logger.Debug("打印上笔异常：" + ex.Message);
            }
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                string ordNo = "";
                // The last order number is read from the System section of pos.ini, a path
                // relative to the working directory. An empty value means there is nothing to
                // reprint.
                ordNo = OperateIniFile.ReadIniData("System", "OrderNo", "", ".\\pos.ini");
                if (ordNo == "")
                {
                    return;
                }
                else
                {
                    // The button stays disabled while print runs, which blocks a second press.
                    // print catches its own errors, so the line that enables it again still runs.
                    this.btnPrint.Enabled = false;
                    print(ordNo);
                    this.btnPrint.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // The button is enabled again here as well, so an error outside print cannot leave
                // it disabled.
                this.btnPrint.Enabled = true;
                MessageUtil.ShowMessageBox("重打上笔失败，请稍后再试！", "提示信息", 5);
                logger.Debug("重打上笔数据异常：" + ex.Message);
            }
        }
    }
}
