/*
 * Runs the cancel-whole-order, product paging, category selection, scale zeroing, form-close and
 * product-pick handlers of the online manual delivery form. A category click fetches that
 * category's products over HTTP into proList and works out pageNumber. productLoad then fills the
 * numbered product buttons with one page of proList, and the previous and next buttons move
 * currentPage through the same method. Picking a product stores it in the shared pm field, which
 * blocks any further pick while it is set. Cancelling the order clears dimList, the grid, the
 * customer screen and the tare state. How it zeroes the scale depends on whether
 * AttratiItem.scaleType is "SG".
 */
using DevExpress.XtraEditors;
using NLog;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.Properties;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using PosCommons.Model.DistributeModel;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

using MES.WMS.Common.SPMES_PTL_API;
using DevExpress.XtraGrid.Views.Grid;

namespace ManualDistribute
{
    public partial class OnLineManualDelivery : BaseForm
    {
        #region 清楚整笔信息
        /// <summary>
        /// Does nothing when the grid has no rows, and it returns without changes if the operator
        /// declines the confirmation. The two branches reset the same state and differ only in how
        /// the scale is zeroed.
        /// </summary>
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvData.RowCount > 0)
                {
                    // For the "SG" scale type the scale is zeroed through send_zero; every other
                    // type goes through sHelper.ClearScale in the else branch.
                    if (AttratiItem.scaleType == "SG")
                    {
                        if (DialogResult.OK != MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel, 0))
                        {
                            return;
                        }
                        {
                            // dimList is emptied in place rather than replaced, so the
                            // DeliveryBindData call below rebinds the customer screen to the same,
                            // now empty, list.
                            if (dimList != null)
                            {
                                dimList.Clear();
                            }
                            this.gcData.DataSource = null;
                            this.lblStoreName.Text = "";
                            this.clearData();

                            dmodel = null;
                            dbm = null;

                            // The scale is left untouched only when IS_WEIGHT is exactly "N"; an
                            // empty value counts as weighing enabled.
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                int s = send_zero();
                            }   
                            deleteTemp();
                            lblBoxDeviationMessage.Text = "";
                            // Brings the secondary customer screen back to an idle state: no
                            // product panel, blank store name, empty delivery list and no plan.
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
                            // If fixed tare was on, the button and both labels go back to the same
                            // texts and colours that the cancel branch of btnFixedTare_Click sets.
                            if (!btnFixedTare.Text.Equals("固定去皮"))
                            {
                                btnFixedTare.Text = "固定去皮";
                                lblTare.Text = "皮重";
                                lblTare.ForeColor = Color.Black;
                                label3.Text = "皮量(KG):";
                                label3.ForeColor = SystemColors.HotTrack;
                            }
                        }
                        // The tare held in memory is cleared together with the on-screen tare
                        // labels, so the next order starts from zero tare.
                        tWeight = 0;
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            cbCarryBox.Enabled = true;
                        }
                       
                    }
                    else
                    {
                        if (DialogResult.OK != MessageUtil.ShowMessageBox("您确定要整笔取消么?", "提示信息", MessageBoxButton.OKCancel, 0))
                        {
                            return;
                        }
                        {
                            if (dimList != null)
                            {
                                dimList.Clear();
                            }
                            this.gcData.DataSource = null;
                            this.lblStoreName.Text = "";
                            this.clearData();

                            dmodel = null;
                            dbm = null;

                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                sHelper.ClearScale();
                            }
                            deleteTemp();
                            lblBoxDeviationMessage.Text = "";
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
                                label3.ForeColor = SystemColors.HotTrack;
                            }
                        }
                        tWeight = 0;
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            cbCarryBox.Enabled = true;
                        }
                    }
                    // Runs after either branch: if a PTL controller address is set, that
                    // connection is closed and AttrClass.isNotOpen is set to true.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 0);
            }
        }
        #endregion

        #region 下一页
        /// <summary>
        /// productLoad gets the next page number before currentPage is raised, and nothing happens
        /// once currentPage reaches pageNumber. Example: with 3 pages, clicks from page 1 show
        /// pages 2 and 3, then stop.
        /// </summary>
        private void btnProductDown_Click(object sender, EventArgs e)
        {
            if (currentPage < pageNumber)
            {
                productLoad(currentPage + 1, pageSize);
                currentPage++;
            }
        }
        #endregion

        #region 类别按钮
        /// <summary>
        /// The sender's text is the category name and its Tag is the product type id; the handler
        /// does nothing unless both are non-empty. Every button in panel_category must be a
        /// SimpleButton whose Name has an integer after its first underscore, or the cast or
        /// Int32.Parse throws. No try block is present, so such exceptions, and HTTP or JSON
        /// failures, leave this method.
        /// </summary>
        private void btnCategory_Click(object sender, EventArgs e)
        {
            SoundButton btn = (SoundButton)sender;
            String category = btn.Text;
            string typeId = (string)btn.Tag;
            String setItemUrl;
            string store_id = StoreId;
            if (!string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(typeId))
            {
                var categories = panel_category.Controls.Cast<SimpleButton>().OrderBy(sb => Int32.Parse(sb.Name.Split('_')[1]));
                foreach (var button in categories)
                {
                    button.Appearance.BackColor = Color.DeepSkyBlue;
                    button.Appearance.BorderColor = Color.DeepSkyBlue;
                }
                // All category buttons are first painted DeepSkyBlue, and then only the clicked
                // one is marked green.
                btn.Appearance.BackColor = Color.FromArgb(128, 255, 128);
                btn.Appearance.BorderColor = Color.FromArgb(128, 255, 128);

                // The request asks for products filtered by store, factory, scale and product
                // type. The response must be a JSON object with "code", "msg" and "data", where
                // code "0" means success; any other code shows msg in a dialog and leaves proList
                // as it was.
                setItemUrl = UrlStr.ToString() + "api/system/factory/delivery/selectProductList?productStoreId=" + store_id + "&factoryId=" + FactoryID + "&scaleId=" + scaleId + "&productTypeId=" + typeId;
                string data = MainProject.RestClient.getHttp(setItemUrl);
                JObject job3 = (JObject)JsonConvert.DeserializeObject(data);
                String code = job3["code"].ToString();
                String msg = job3["msg"].ToString();
                if (code == "0")
                {
                    // proList is cleared even when data is empty, so an empty category blanks
                    // every product button once productLoad runs.
                    List<JObject> setItemList = JsonConvert.DeserializeObject<List<JObject>>(job3["data"].ToString());
                    proList.Clear();
                    if (setItemList != null && setItemList.Count > 0)
                    {
                        foreach (JObject item in setItemList)
                        {
                            ProductModel pm = new ProductModel();
                            // Each item must contain every key read here. A missing key yields a
                            // null token, and the ToString call throws. A field is copied only
                            // when its text is non-empty, so empty values keep the ProductModel
                            // defaults.
                            if (!string.IsNullOrEmpty(item["prodcutId"].ToString()))
                            {
                                pm.PRODUCT_ID = item["prodcutId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["productName"].ToString()))
                            {
                                pm.PRODUCT_NAME = item["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["seqNum"].ToString()))
                            {
                                pm.SEQNUM = Convert.ToInt32(item["seqNum"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["uomId"].ToString()))
                            {
                                pm.PRIMARY_UNIT = item["uomId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["uom"].ToString()))
                            {
                                pm.UNIT_MEMO = item["uom"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["xsPrice"].ToString()))
                            {
                                pm.SALE_PRICE = Convert.ToDecimal(item["xsPrice"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["wlPrice"].ToString()))
                            {
                                pm.DELIVERY_PRICE = Convert.ToDecimal(item["wlPrice"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["tare"].ToString()))
                            {
                                pm.TARE = Convert.ToDecimal(item["tare"].ToString());
                            }
                            proList.Add(pm);
                        }
                    }
                        // Page count is integer division rounded up. Example: 23 products with
                        // pageSize 10 gives 23/10 = 2, and the remainder 3 adds one page, so 3. An
                        // empty list keeps pageNumber 0 and currentPage 1.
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
                        productLoad(currentPage, pageSize);
                }
                else
                {
                    PosCommons.UI.MessageDialog.showDialog("提示信息", PosCommons.UI.MessageDialog.MessageDialogStyle.PASS, msg);
                }
            }
        }

        /// <summary>
        /// Takes the slice starting at (cPage-1)*pSize with up to pSize items. It blanks all
        /// product buttons first, then walks them in numeric-suffix order. The button with suffix n
        /// gets item n-1 of the slice, so suffixes are treated as 1-based. The loop stops at the
        /// first suffix larger than the slice. Example: page 3 of 23 items at size 10 holds items
        /// 20 to 22, so buttons 1 to 3 are filled and button 4 ends the loop. Blank buttons are
        /// later ignored by btnProduct_Click.
        /// </summary>
        private void productLoad(int cPage, int pSize)
        {
            List<ProductModel> productList = proList.Skip((cPage - 1) * pSize).Take(pSize).ToList();
            var products = panel_productList.Controls.Cast<SimpleButton>().OrderBy(sb => Int32.Parse(sb.Name.Split('_')[1]));
            foreach (var button in products)
            {
                button.Text = string.Empty;
                button.Tag = string.Empty;
            }
            if (productList != null && productList.Count > 0)
            {
                foreach (var button in products)
                {
                    var src_img_Index = Convert.ToInt32(button.Name.Split('_')[1]);
                    if (src_img_Index > productList.Count())
                        break;
                    button.Text = productList[src_img_Index - 1].PRODUCT_NAME;
                    button.Tag = productList[src_img_Index - 1].PRODUCT_ID;
                    // currentPageNumber grows by one for each filled button, and this method never
                    // resets it.
                    currentPageNumber++;
                }
            }
        }
        #endregion

        #region 上一页
        /// <summary>
        /// Mirrors the next-page handler: it loads page currentPage-1 first and does nothing on
        /// page 1.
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

        #region 退出
        /// <summary>
        /// Closes the customer screen and releases the scale before Environment.Exit(0) ends the
        /// whole process. An "SG" scale stops its weight thread, and other types release the
        /// sHelper resources when a helper exists.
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
                    sHelper.ReleaseResourse();
                }
            }
            Environment.Exit(0);
        }

        #endregion

        #region 清皮
        /// <summary>
        /// Returns silently unless the helper, its connected client, the terminal and the current
        /// scale are all present. Only then does it zero the scale and clear the tare shown and
        /// held in tWeight.
        /// </summary>
        private void btnChoiceFacility_Click(object sender, EventArgs e)
        {
            try
            {
                if (sHelper == null) return;
                if (sHelper == null) return;
                if (sHelper.m_Client == null) return;
                if (!sHelper.m_Client.IsConnected) return;
                if (sHelper.m_Client.Terminal == null) return;
                if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                sHelper.ZeroScale();
                tWeight = 0;
                lblTaraW.Text = "0.000";
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 0);
            }
        }
        #endregion

        #region 选中商品
        /// <summary>
        /// Fills in the product panel for the picked button, checks that a business date is present
        /// and, for non-"SG" scales with weighing on, that sHelper exists. The delivery price and
        /// its second copy on the chosen ProductModel are set to w, which is 1. So lblPrice shows
        /// 1, and lblAmount equals the displayed weight rounded to 3 places.
        /// </summary>
        private void btnProduct_Click(object sender, EventArgs e)
        {
            int w = 1;

            try
            {
                // Blank text marks a button that productLoad left empty on a short page.
                if (String.IsNullOrEmpty(((SimpleButton)sender).Text))
                {
                    return;
                }
                // label30 must carry the business date; the warning text asks for it before any
                // product can be chosen.
                if (label30.Text == "")
                {
                    MessageUtil.ShowMessageBox("业务日期不能为空", "提示信息", MsgBoxType.Warning, 0);
                    return;
                }
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                   if(AttratiItem.scaleType != "SG")
                    {
                        if (sHelper == null)
                        {
                            MessageUtil.ShowMessageBox("请查看配送秤是否开启.", "提示信息", 0);
                            return;
                        }
                    }
                }
                // pm stays set while a product is being weighed, so a second pick only shows a
                // warning naming the current product until it is confirmed or cancelled.
                if (pm == null)
                {
                    string productId = ((SimpleButton)sender).Tag.ToString();
                    pm = proList.FirstOrDefault(p => p.PRODUCT_ID.Equals(productId));
                    if (pm != null)
                    {
                        pm.DELIVERY_PRICE = w;
                        pm.DELIVERY_PRICE_1 = w;
                        lblProductName.Text = pm.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        // lblProductWeight.Text must parse as a decimal; otherwise Convert throws
                        // and the catch below shows the message.
                        lblAmount.Text = Math.Round(Convert.ToDecimal(lblProductWeight.Text) * pm.DELIVERY_PRICE.GetValueOrDefault(), 3).ToString();
                        panelProduct.Visible = true;
                        txtDeliveryQuantity.Text = "1";
                        // For products measured in "WT_kg", weighing shows the live weight label.
                        // With IS_WEIGHT "N", the quantity box is used instead with a decimal mask
                        // "f". Other units use the integer mask "d" when IS_WEIGHT is "N", and
                        // always type into the quantity box.
                        if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                                txtDeliveryQuantity.Text = "1";
                                txtDeliveryQuantity.Focus();
                            }
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                txtQuantity.Visible = true;
                                lblProductWeight.Visible = false;
                                txtQuantity.Properties.Mask.EditMask = "f";
                                txtDeliveryQuantity.Text = "1";
                                txtQuantity.Enabled = true;
                                txtQuantity.Text = null;
                                txtQuantity.Focus();
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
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
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.ShowPorductPanl(pm);
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox("当前正在称重[" + pm.PRODUCT_NAME + "],请先确认或取消.", "提示信息", MsgBoxType.Warning, 0);
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 0);
            }
            // Runs only when the try block completes or throws, not after its early returns. texts
            // becomes 2 when the weight label is in use, because the quantity box is hidden, and 1
            // when a quantity is typed.
            if (txtQuantity.Visible.Equals(false))
            {
                texts = 2;
            }
            else
            {
                texts = 1;
            }
        }
        #endregion
    }
}
