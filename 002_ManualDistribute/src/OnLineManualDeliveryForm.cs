/*
 * Drives the manual delivery screen's buttons: cancelling a whole delivery, choosing a store,
 * loading a product category from an HTTP API into a paged grid of product buttons, paging through
 * it, zeroing the scale, picking a product to weigh, and shutting down on close. The handlers
 * share form state: proList holds the current category's products, and currentPage, pageNumber and
 * pageSize control which slice productLoad writes onto the buttons. psm holds the selected store,
 * and pm holds the product being weighed. A store must be chosen first, because category and
 * product clicks return early while psm is null; choosing one also loads the first category. The
 * scale type "SG" selects a separate path for scale handling, while other scale types go through
 * sHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PosCommons.UI;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using PosCommons.Model.Temp;
using System.Linq;
using NLog;
using PosCommons.Model.DistributeModel;
using System.Runtime.InteropServices;
using DevExpress.XtraGrid;
using PosCommons.Model.ProductStore;
using MES.WMS.Common.SPMES_PTL_API;
using PosCommons.CustomerScreen;
using MainProject;

namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        /// <summary>
        /// Cancels the whole delivery in progress, and does nothing when the grid has no rows. The
        /// SG and non-SG branches run the same steps except for how the scale is cleared. Declining
        /// the confirmation returns at once, which also skips the tWeight reset and the controller
        /// disconnect at the end.
        /// </summary>
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            try
            {
                
                    if (gvData.RowCount > 0)
                    {
                        // The SG branch clears the scale with send_zero; the else branch below
                        // calls sHelper.ClearScale instead.
                        if (AttratiItem.scaleType == "SG")
                        {
                            // Only the OK button continues; any other result falls into the else
                            // and returns with all state left as it was.
                            if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel))
                            {
                                if (dimList != null)
                                {
                                    // The list is emptied in place, and the same instance is later
                                    // handed to the customer screen, which then shows no delivery
                                    // rows.
                                    dimList.Clear();
                                }
                                gcData.DataSource = null;
                                lblStoreName.Text = "";
                                label30.Text = "";
                                label7.Text = "";
                                // After clearData, the store, product-store and related models are
                                // nulled, so category and product clicks will ask for a store
                                // again until a new one is chosen.
                                clearData();
                                dmodel = null;
                                dbm = null;
                                psm = null;
                                // Scale work runs unless IS_WEIGHT is exactly "N"; a null or empty
                                // flag counts as weighing mode, and this same test recurs
                                // throughout the form.
                                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                { 
                                    int result = send_zero();//清除控件缓存

                                }
                                // proList is not cleared, so reloading page 1 puts the first page
                                // of the last loaded category back on the product buttons.
                                deleteTemp();
                                currentPage = 1;
                                productLoad(currentPage, pageSize);
                                this.lblBoxDeviationMessage.Text = "";
                                // Resets the customer-facing screen: no product panel, a blank
                                // store name, the emptied delivery list with the grid's focused
                                // row handle, and an empty plan.
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                    onLineSubCustomerScreen.StoreData("");
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                                    onLineSubCustomerScreen.PlanBindData(null, 0);
                                }
                                if (deliveryCommandHeaderModel != null)
                                {
                                    deliveryCommandHeaderModel = null;
                                }
                                if (deliveryCommandItemModel != null)
                                {
                                    deliveryCommandItemModel = null;
                                }
                                // If the fixed-tare button was switched away from its default
                                // caption, its text, the tare label and the quantity label are
                                // restored to their default wording and colours.
                                if (!btnFixedTare.Text.Equals("固定去皮"))
                                {
                                    btnFixedTare.Text = "固定去皮";
                                    lblTare.Text = "皮重";
                                    lblTare.ForeColor = Color.Black;
                                    label3.Text = "皮量(KG):";
                                    label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                                }
                            }
                            else
                            {
                                return;
                            }
                            // The tare weight is reset only after the user has confirmed the
                            // cancellation.
                            tWeight = 0;
                            if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                // In weighing mode the carry-box selector is enabled again for the
                                // next delivery.
                                cbCarryBox.Enabled = true;
                            }
                        }
                        else 
                        {
                            // The non-SG branch is the same sequence as the SG one above, except
                            // for the scale-clearing call.
                            if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel))
                            {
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
                                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                { 
                                    // Clears the scale through sHelper rather than through
                                    // send_zero.
                                    sHelper.ClearScale();//调用清除控件缓存方法
                                }
                                deleteTemp();
                                currentPage = 1;
                                productLoad(currentPage, pageSize);
                                this.lblBoxDeviationMessage.Text = "";
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.ShowPorductPanl(null);
                                    onLineSubCustomerScreen.StoreData("");
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, this.gvData.FocusedRowHandle);
                                    onLineSubCustomerScreen.PlanBindData(null, 0);
                                }
                                if (deliveryCommandHeaderModel != null)
                                {
                                    deliveryCommandHeaderModel = null;
                                }
                                if (deliveryCommandItemModel != null)
                                {
                                    deliveryCommandItemModel = null;
                                }
                                if (!btnFixedTare.Text.Equals("固定去皮"))
                                {
                                    btnFixedTare.Text = "固定去皮";
                                    lblTare.Text = "皮重";
                                    lblTare.ForeColor = Color.Black;
                                    label3.Text = "皮量(KG):";
                                    label3.ForeColor = System.Drawing.SystemColors.HotTrack;
                                }
                            }
                            else
                            {
                                return;
                            }
                            tWeight = 0;
                            if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                cbCarryBox.Enabled = true;
                            }
                        }
                        // Runs after either branch completes. When a controller IP is configured,
                        // the controller connection is closed and isNotOpen is set to true.
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);

                            AttrClass.isNotOpen = true;
                        }
                    }
                
            }
            catch (Exception ex)
            {
                // Any exception raised during the reset is shown to the user in a message box.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }


        /// <summary>
        /// Moves to the next page only while currentPage is below pageNumber; the page is loaded
        /// before the counter moves. Example: with 25 products and a pageSize of 10, pageNumber is
        /// 3, so from page 2 this loads products 21 to 25 and sets currentPage to 3.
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
        /// 选择商品品类。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategory_Click(object sender, EventArgs e)
        {
            

            try
            {
                // A store must be selected first, because its PRODUCT_STORE_ID is part of the
                // request below.
                if (psm == null){
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MsgBoxType.OKCancel, 5);
                    return;
                }
               
                // The clicked button's Text is the category name and its Tag is the product type
                // id, and both must be non-empty. The store dialog also calls this method
                // directly, passing btncategory_0 as sender and a null e.
                SoundButton sb = (SoundButton)sender;
                string btnText = sb.Text;
                string productTypeId = (string)sb.Tag;
                if (!string.IsNullOrEmpty(btnText) && !string.IsNullOrEmpty(productTypeId))
                {
                    // Every control in panel_category must be a SimpleButton named with an
                    // underscore followed by an integer, such as name_3; otherwise the cast or
                    // int.Parse throws, and the outer catch reports it.
                    var lstSbCtrls = from SimpleButton s in panel_category.Controls
                                     orderby int.Parse(s.Name.Split('_')[1])
                                     select s;

                    foreach (SimpleButton sbCtrl in lstSbCtrls)
                    {
                        // All category buttons are reset to DeepSkyBlue, then the clicked one
                        // alone is highlighted in light green.
                        sbCtrl.Appearance.BackColor = Color.DeepSkyBlue;
                        sbCtrl.Appearance.BorderColor = Color.DeepSkyBlue;
                    }

                    sb.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                    sb.Appearance.BorderColor = Color.FromArgb(128, 255, 128);

                    //商品列表调用接口

                    #region 读取接口
                    string productStoreId = "";
                    if (psm != null)
                    {
                        productStoreId = psm.PRODUCT_STORE_ID;
                    }
                    else
                    {
                        return;
                    }
                    // Builds a GET request from the base URL, the store id, the factory, the scale
                    // and the category.
                    string Url = UrlStr + "api/system/factory/delivery/selectProductList?productStoreId=" + productStoreId + "&factoryId=" + FactoryID + "&scaleId=" + scaleId + "&productTypeId=" + productTypeId;

                    string jsons = RestClient.getHttp(Url);

                    // The response must be a JSON object with code, msg and data keys. A code of
                    // "0" means success; any other code shows msg in a tips dialog and leaves the
                    // product list as it was.
                    Newtonsoft.Json.Linq.JObject ob = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(jsons);
                    string code = (ob["code"]).ToString();
                    string Message = (ob["msg"]).ToString();
                    if (code == "0")
                    {
                        // The data node is turned back into text and parsed again as a list of
                        // JSON objects, one per product.
                        List<Newtonsoft.Json.Linq.JObject> datalist = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Newtonsoft.Json.Linq.JObject>>((ob["data"]).ToString());

                        // proList is emptied before it is refilled. If parsing fails part way, it
                        // keeps only the entries added so far, and pageNumber is not recomputed.
                        proList.Clear();
                        if (datalist != null && datalist.Count > 0)
                        {
                            foreach (var pl in datalist)
                            {
                                ProductModel pm = new ProductModel();
                                // Each field is copied only when its text is non-empty; otherwise
                                // the model keeps its default. A key that is absent makes the
                                // indexer return null, so ToString throws, and the outer catch
                                // handles it as a load error.
                                if (!string.IsNullOrEmpty((pl["prodcutId"]).ToString()))
                                {
                                    pm.PRODUCT_ID = (pl["prodcutId"]).ToString();
                                }
                                if (!string.IsNullOrEmpty((pl["productName"]).ToString()))
                                {
                                    pm.PRODUCT_NAME = (pl["productName"]).ToString();
                                }
                                if (!string.IsNullOrEmpty((pl["seqNum"]).ToString()))
                                {
                                    pm.SEQNUM = Convert.ToInt32((pl["seqNum"]).ToString()); 
                                }
                                if (!string.IsNullOrEmpty((pl["uomId"]).ToString()))
                                {
                                    pm.PRIMARY_UNIT = (pl["uomId"]).ToString();
                                }
                                if (!string.IsNullOrEmpty((pl["uom"]).ToString()))
                                {
                                    pm.UNIT_MEMO = (pl["uom"]).ToString();
                                }
                                if (!string.IsNullOrEmpty((pl["xsPrice"]).ToString()))
                                {
                                    pm.SALE_PRICE = Convert.ToDecimal((pl["xsPrice"]).ToString());
                                }
                                if (!string.IsNullOrEmpty((pl["wlPrice"]).ToString()))
                                {
                                    pm.DELIVERY_PRICE = Convert.ToDecimal((pl["wlPrice"]).ToString());
                                }
                                if (!string.IsNullOrEmpty((pl["tare"]).ToString()))
                                {
                                    pm.TARE = Convert.ToDecimal((pl["tare"]).ToString());
                                }
                                if (!string.IsNullOrEmpty((pl["packQuantity"]).ToString()))
                                {
                                    pm.PACK_QUANTITY = Convert.ToInt32((pl["packQuantity"]).ToString());
                                }
                                // Unlike the other fields, an empty packWeight is set explicitly
                                // to 0, so the pack-weight calculation in btnProduct_Click always
                                // has a value.
                                if (!string.IsNullOrEmpty((pl["packWeight"]).ToString()))
                                {
                                    pm.PACK_WEIGHT = Convert.ToDecimal((pl["packWeight"]).ToString());
                                }
                                else
                                {
                                    pm.PACK_WEIGHT =0;
                                }
                                if (!string.IsNullOrEmpty((pl["packType"]).ToString()))
                                {
                                    pm.PACK_TYPE = (pl["packType"]).ToString();
                                }
                                if (!string.IsNullOrEmpty((pl["tareType"]).ToString()))
                                {
                                    pm.TARE_TYPE = (pl["tareType"]).ToString();
                                }
                                proList.Add(pm);
                            }

                            // pageNumber is a rounded-up division. For example, 25 products with a
                            // pageSize of 10 give 25/10 = 2, and the remainder of 5 adds one page,
                            // for 3. An empty list leaves pageNumber at 0 and currentPage at 1.
                            pageNumber = 0;
                            currentPage = 1;
                            if (proList != null && proList.Count > 0)
                            {
                                int count = proList.Count();
                                pageNumber = count / pageSize;
                                if (proList.Count % pageSize > 0)
                                {
                                    pageNumber++;
                                }
                            }
                        }
                        // productLoad is called even when the category returned no products, which
                        // leaves every product button blank.
                        productLoad(currentPage, pageSize);
                    }
                    else
                    {
                        // Sets the tips dialog's countdown to 5 and starts its timer after showing
                        // the server message.
                        TipsDialog.show("提示信息", Message);
                        TipsDialog.second = 5;
                        TipsDialog.dialog.timer1.Enabled = true;
                        return;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception while loading, including parse and conversion errors, is logged
                // and replaced by a generic message for the user.
                logger.Error("加载商品信息异常:"+ex.Message);
                TipsDialog.show("提示信息", "主数据商品维护异常，请稍后再试！");
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
            }
        }

        /// <summary>
        /// 商品列表加载。
        /// </summary>
        /// <param name="cPage"></param>
        /// <param name="pSize"></param>
        private void productLoad(int cPage, int pSize)
        {
            // Takes the requested page's slice of proList. Page 2 with size 10 gives items 11 to
            // 20, and a page past the end gives an empty list.
            List<ProductModel> list = proList.Skip((cPage - 1) * pSize).Take(pSize).ToList();
            var lstSbCtrls = from SimpleButton s in panel_productList.Controls
                             orderby int.Parse(s.Name.Split('_')[1])
                             select s;

            // Every button is blanked first, so a short last page does not leave names from the
            // previous page on the buttons.
            foreach (SimpleButton btn in lstSbCtrls)
            {
                btn.Text = string.Empty;
                btn.Tag = string.Empty;
            }

            if (list != null && list.Count > 0)
            {
                foreach (SimpleButton btnMutiCtrl in lstSbCtrls)
                {

                    #region  读取接口
                    // The number after the underscore in a button's name is its 1-based slot,
                    // mapped to list[i - 1]. Slots beyond the slice stay blank: with 5 items,
                    // slots 6 and above are skipped. The numbering must start at 1, because a
                    // suffix of 0 would index -1 and throw.
                    int i = Convert.ToInt32(btnMutiCtrl.Name.Split('_')[1]);

                    if (i > list.Count())
                        continue;
                    btnMutiCtrl.Text = list[i - 1].PRODUCT_NAME;
                    btnMutiCtrl.Tag = list[i - 1].PRODUCT_ID;
                    #endregion
                    // Counts each filled button. It is not reset in this method, so it keeps
                    // accumulating across page loads.
                    currentPageNumber++;
                }
            }
        }

        /// <summary>
        /// Moves back one page only while currentPage is above 1, loading the earlier slice before
        /// decrementing the counter.
        /// </summary>
        private void btnProductUp_Click(object sender, EventArgs e)
        {
            if (currentPage > 1)
            {
                productLoad(currentPage - 1, pageSize);
                currentPage--;
            }
        }
        /// <summary>
        /// On close, the customer screen is closed and the scale is released: the weight thread is
        /// stopped for SG, or sHelper is released for other scale types. Environment.Exit(0) then
        /// ends the whole process.
        /// </summary>
        private void ManualDelivery_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (onLineSubCustomerScreen != null)
            {
                onLineSubCustomerScreen.CloseForm();
            }
            if (AttratiItem.scaleType == "SG")
            {
                killWeightThread();
            }
            else
            {
                if (sHelper != null)
                {
                    sHelper.ReleaseResourse();//关闭连接配送秤
                }
            }
            System.Environment.Exit(0);
        }
        /// <summary>
        /// 门店选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceStore_Click(object sender, EventArgs e)
        {
            try
            {
                // Once delivery rows exist, the store cannot be changed.
                if (gvData.RowCount > 0)
                {
                    MessageUtil.ShowMessageBox("已开始配送,不能选择门店!", "提示信息", 5);
                    return;
                }
                // The store list dialog is given the same base URL. After OK, the business date
                // and the new order number are read from static members of OnLineStoreList, and
                // the order header and store model from the dialog instance.
                OnLineStoreList onLineStoreList = new OnLineStoreList(UrlStr);
                onLineStoreList.ShowIcon = false;
                onLineStoreList.ShowInTaskbar = false;
               
                if (DialogResult.OK == onLineStoreList.ShowDialog())
                {
                    // Pending delivery command models from a previous store are dropped, and the
                    // customer screen's plan is emptied.
                    if (deliveryCommandHeaderModel != null)
                    {
                        deliveryCommandHeaderModel = null;
                    }
                    if (deliveryCommandItemModel != null)
                    {
                        deliveryCommandItemModel = null;
                    }
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.PlanBindData(null, 0);
                    }
                    label30.Text = OnLineStoreList.md;
                    OrderHeaderModel = onLineStoreList.OrderHeaderModel;
                    psm = onLineStoreList.psm;
                    // OrderHeaderModel and psm must both be set when the dialog returns OK; a null
                    // value throws here and is reported by the catch.
                    label7.Text = OrderHeaderModel.PS_MODE;
                    lblStoreName.Text = psm.STORE_NAME;
                    BrandName = psm.BRAND_NAME;
                    DanStoreName = psm.STORE_NAMES;
                    StoreType = psm.PRODUCT_STORE_TYPE_ID;
                    NewDocId = OnLineStoreList.NewOrderNo;
                    // The store status is set to "OPEN" for the rest of the session.
                    storeStatusId = "OPEN";//门店状态
                    // Loads the first category automatically by passing btncategory_0 as the
                    // sender. psm has already been assigned above, so the store check in
                    // btnCategory_Click passes.
                    btnCategory_Click(btncategory_0, null);
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.StoreData(psm.STORE_NAME);
                        onLineSubCustomerScreen.DeliveryBindData(null, 0);
                        onLineSubCustomerScreen.PlanBindData(null, 0);

                    }
                    // Clears any delivery list and temp data for the new store; the grid has no
                    // rows at this point, because of the check at the top.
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
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }


        /// <summary>
        /// 电子秤归零
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceFacility_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns silently unless sHelper, its client, the connected state, the terminal
                // and the current scale are all present, so on the SG path nothing happens.
                if (sHelper == null) return;
                if (sHelper == null) return;
                if (sHelper.m_Client == null) return;
                if (!sHelper.m_Client.IsConnected) return;
                if (sHelper.m_Client.Terminal == null) return;
                if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                // After the scale is zeroed, the stored tare weight and its display are reset to
                // zero.
                sHelper.ZeroScale();
                //去皮重量
                tWeight = 0;
                lblTaraW.Text = "0.000";
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }


        /// <summary>
        /// 点击商品。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProduct_Click(object sender, EventArgs e)
        {
            // count stays at 1. It overwrites both delivery prices of the chosen product,
            // replacing the value loaded from wlPrice.
            int count = 1;
            try
            {
                // Blank slots left by productLoad have empty text, so clicking them does nothing.
                if (string.IsNullOrEmpty(((SimpleButton)sender).Text))
                {
                    return;
                }

                if (psm == null)
                {
                        MessageUtil.ShowMessageBox("请选择门店.", "提示信息", MsgBoxType.OKCancel, 5);
                    return;
                }
                // label30 holds the business date set when the store was chosen, and it is
                // required before weighing.
                if (this.label30.Text == "")
                {
                    MessageUtil.ShowMessageBox("业务日期不能为空", "提示信息", MsgBoxType.OKCancel, 5);
                    return;
                }
                // In weighing mode with a non-SG scale, sHelper must exist; the SG path does not
                // check it here.
                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType != "SG")
                    {
                        if (sHelper == null)
                        {
                            MessageUtil.ShowMessageBox("请查看配送秤是否开启.", "提示信息", 5);
                            return;
                        }
                    }
                }

                // pm being non-null means a product is still being weighed; a new one can only be
                // picked once pm is cleared. Until then, the else branch shows a warning naming
                // the current product.
                if (pm == null)
                {

                    string productId = (((SimpleButton)sender).Tag).ToString();
                    // Finds the product by the button's Tag. With no match, pm stays null and
                    // nothing is shown.
                    pm = proList.FirstOrDefault(p => p.PRODUCT_ID.Equals(productId));
                    if (pm != null)
                    {
                        pm.DELIVERY_PRICE = count;
                        pm.DELIVERY_PRICE_1 = count;
                        lblProductName.Text = pm.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();//进货金额的值等于重量*单价
                        // The amount is the displayed weight times the delivery price of 1,
                        // rounded to 3 places; for example, a weight label of "2.500" gives 2.500.
                        // A non-numeric weight label throws here, and the catch reports it.
                        lblAmount.Text = Math.Round(Convert.ToDecimal(lblProductWeight.Text) * pm.DELIVERY_PRICE.GetValueOrDefault(), 3).ToString();
                        panelProduct.Visible = true;
                        txtDeliveryQuantity.Text = "1";
                        // Products measured in WT_kg are split by PACK_TYPE: "1" means a total
                        // quantity worked out from the pack weight, and anything else means a
                        // single weighed item.
                        if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (pm.PACK_TYPE == "1")//总数量
                            {
                                txtQuantity.Properties.Mask.EditMask = "f";
                                txtQuantity.Visible = true;
                                lblProductWeight.Visible = false;
                                txtQuantity.Enabled = true;
                                txtDeliveryQuantity.Focus();
                                // A missing pack weight counts as 0. With a pack weight of 2.5 and
                                // a delivery quantity of 1, txtQuantity shows 2.5.
                                decimal packWeight = Convert.ToDecimal((!pm.PACK_WEIGHT.HasValue ? "0.00" : pm.PACK_WEIGHT.ToString())); //包重量
                                //根据配送数量计算钆总重量
                                txtQuantity.Text = (packWeight * Convert.ToInt32(txtDeliveryQuantity.Text)).ToString();
                            }
                            else//单个重量
                            {
                                // The two conditions are opposites, so exactly one runs. Weighing
                                // mode shows the live weight label. Non-weighing mode shows an
                                // editable decimal quantity, prefilled with PACK_QUANTITY or
                                // "1.00".
                                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    lblProductWeight.Visible = true;
                                    txtQuantity.Visible = false;
                                    txtDeliveryQuantity.Text = "1";
                                    txtDeliveryQuantity.Focus();
                                }
                                if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    txtQuantity.Visible = true;
                                    lblProductWeight.Visible = false;
                                    txtQuantity.Properties.Mask.EditMask = "f";
                                    txtDeliveryQuantity.Text = "1";
                                    txtQuantity.Enabled = true;
                                    txtQuantity.Text = (!pm.PACK_QUANTITY.HasValue ? "1.00" : pm.PACK_QUANTITY.ToString());
                                    txtDeliveryQuantity.Focus();
                                }

                            }
                        }
                        else
                        {
                            // For products not sold by weight, the quantity box always shows
                            // PACK_QUANTITY, or "1" when it has no value. It is enabled, and it
                            // replaces the weight label.
                            if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                    txtQuantity.Properties.Mask.EditMask = "d";
                            }
                            else 
                            {
                                txtQuantity.Text = "";
                            }
                            
                            txtQuantity.Text = (!pm.PACK_QUANTITY.HasValue ? "1" : pm.PACK_QUANTITY.ToString());
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            lblProductWeight.Visible = false;
                            txtDeliveryQuantity.Focus();
                        }
                        // The customer screen is shown the chosen product.
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(pm);
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox("当前正在称重[" + pm.PRODUCT_NAME + "],请先确认或取消.", "提示信息", MsgBoxType.OKCancel, 5);
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
            // Reached after the try finishes or after a caught exception, but not after the early
            // returns inside it; both branches set texts to 2.
            if (txtQuantity.Visible.Equals(false))
            {
                texts = 2;
            }
            else 
            {
                texts = 2;
            }
        }
    }
}
