/*
 * Drives a scale workstation screen that shows already sorted packages in one grid and the planned
 * picking list in a second grid. queryYiData rebuilds the sorted list from a JSON reply.
 * deliveryData takes the first unsigned plan item, fills the product panel and sets up the weight
 * or quantity entry from the sale unit and the login's IS_WEIGHT flag, then focuses that plan row.
 * When a controller address is set, it also sends the product id from a background thread.
 * Hand-added products come from the product choice dialog and share the same entry controls and
 * the texts field, and a secondary customer screen mirrors both grids and the panel. Each grid's
 * focus-changed handler recomputes page numbers that its page buttons then read, and print posts a
 * request whose reply is passed to printOrderData before the print template runs.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using IND880.Advance.APIClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PosCommons;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        /// <summary>
        /// Replaces dimList with a new list built from the "data" array of jo and binds it to
        /// gcData, focusing the last row. Any failure is logged and shown in a dialog, which leaves
        /// the grid on its previous binding while dimList may already be partly filled.
        /// </summary>
        public void queryYiData(JObject jo)
        {
            try
            {
                dimList = new List<PosCommons.Model.DistributeModel.DeliveryItemDtlModel>();
                dimList.Clear();
                // jo must contain "data", or the lookup throws and the catch below runs; an empty
                // or JSON-null value deserializes to null and reaches the else branch.
                List<JObject> packages = JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
                if (packages != null && packages.Count > 0)
                {
                    foreach (JObject package in packages)
                    {
                        PosCommons.Model.DistributeModel.DeliveryItemDtlModel dim = new PosCommons.Model.DistributeModel.DeliveryItemDtlModel();
                        // Every key read below must be present in each package, because a missing
                        // key yields null and ToString throws, failing the whole query; an empty
                        // string leaves that model field at its default, so "quantity":"" keeps
                        // QUANTITY unset while "2.5" sets it to 2.5.
                        if (!string.IsNullOrEmpty(package["productName"].ToString()))
                        {
                            dim.PRODUCT_NAME = package["productName"].ToString();
                        }
                        if (!string.IsNullOrEmpty(package["quantity"].ToString()))
                        {
                            // Convert.ToDecimal parses with the current culture, so the decimal
                            // separator in the reply has to match the workstation's settings.
                            dim.QUANTITY = Convert.ToDecimal(package["quantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["deliveryQuantity"].ToString()))
                        {
                            dim.DELIVERY_QUANTITY = Convert.ToDecimal(package["deliveryQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["minorQuantity"].ToString()))
                        {
                            dim.MINOR_QUANTITY = Convert.ToDecimal(package["minorQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["productId"].ToString()))
                        {
                            dim.PRODUCT_ID = package["productId"].ToString();
                        }
                        if (!string.IsNullOrEmpty(package["tareQuantity"].ToString()))
                        {
                            // The reply's tareQuantity is stored in RETURN_QUANTITY, and grid
                            // columns bound to that field show the tare count.
                            dim.RETURN_QUANTITY = Convert.ToDecimal(package["tareQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["weight"].ToString()))
                        {
                            dim.WEIGHT = Convert.ToDecimal(package["weight"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["primaryUnit"].ToString()))
                        {
                            dim.PRIMARY_UNIT = package["primaryUnit"].ToString();
                        }
                        if (!string.IsNullOrEmpty(package["yhQuantity"].ToString()))
                        {
                            dim.YH_QUANTITY = Convert.ToDecimal(package["yhQuantity"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["boxId"].ToString()))
                        {
                            // boxId and lineNo go through Convert.ToInt32, so text such as "3.0"
                            // throws a FormatException and aborts the query.
                            dim.BOX_ID = Convert.ToInt32(package["boxId"].ToString());
                        }
                        if (!string.IsNullOrEmpty(package["lineNo"].ToString()))
                        {
                            dim.LINE_NO = Convert.ToInt32(package["lineNo"].ToString());
                        }

                        dimList.Add(dim);
                    }
                    gcData.DataSource = dimList;
                    gvData.RefreshData();
                    // Focusing the last row shows the newest sorted package, and the focus change
                    // runs gvData_FocusedRowChanged, which recomputes the pages and disables
                    // page-down.
                    gvData.FocusedRowHandle = gvData.RowCount - 1;
                }
                else
                {
                    // With no packages the grid is unbound, and dimList stays the new empty list.
                    gcData.DataSource = null;
                    gvData.RefreshData();
                }
            }
            catch (Exception ex)
            {
                logger.Error("已分拣查询异常：" + ex.Message);
                PosCommons.UI.MessageDialog.show("提示信息", PosCommons.UI.MessageDialog.MessageDialogStyle.OK, "查询已分拣商品失败！");
            }
        }

        /// <summary>
        /// Prepares the entry for the next planned item: the first item in commandItems whose SIGN
        /// is false, so list order decides what is delivered next. The texts field is set after the
        /// try block, so it is updated even when an exception is only logged.
        /// </summary>
        private void deliveryData()
        {
            try
            {
                // With a null or empty plan list the panel is left as it is, and only the
                // secondary screen update and texts run.
                if (commandItems != null && commandItems.Count > 0)
                {
                    btnWeightShortage.Enabled = true;
                    dcModel = commandItems.FirstOrDefault(p => p.SIGN == false);
                    if (dcModel != null)
                    {
                        productM = new PosCommons.Model.DistributeModel.ProductModel();
                        productM.PRODUCT_NAME = dcModel.PRODUCT_NAME;
                        productM.PRODUCT_ID = dcModel.PRODUCT_ID;
                        productM.DELIVERY_PRICE = dcModel.DELIVERY_PRICE;
                        productM.SALE_PRICE = dcModel.SALE_PRICE;

                        lblProductName.Text = dcModel.PRODUCT_NAME;
                        // A null DELIVERY_PRICE shows 0; for example, 12.347 is displayed as
                        // 12.35.
                        lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE ?? 0, 2).ToString();
                        minquantity = Convert.ToInt32(dcModel.MINOR_QUANTITY);

                        // A PSC_CONVER of "Y" on dpm starts the delivery quantity at 0; otherwise
                        // it is the item's minor quantity without decimals, or 1 when that is
                        // null.
                        if (!string.IsNullOrEmpty(dpm.PSC_CONVER) && dpm.PSC_CONVER.Equals("Y"))
                        {
                            txtDeliveryQuantity.Text = "0";
                        }
                        else
                        {
                            txtDeliveryQuantity.Text = dcModel.MINOR_QUANTITY == null ? "1" : Convert.ToDecimal(dcModel.MINOR_QUANTITY).ToString("f0");
                        }

                        // WT_kg marks a weighed item. An empty IS_WEIGHT or any value other than
                        // "N" means scale mode, where the weight label replaces the typed box; "N"
                        // means typed mode with a two-decimal mask prefilled from QUANTITY. The
                        // two conditions are exact opposites, so exactly one of them runs.
                        if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                                txtDeliveryQuantity.Focus();
                            }
                            if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "f";
                                txtQuantity.Text = dcModel.QUANTITY == null ? "0.00" : Convert.ToDecimal(dcModel.QUANTITY).ToString("f2");
                                txtQuantity.Visible = true;
                                lblProductWeight.Visible = false;
                                txtQuantity.Enabled = true;
                                txtQuantity.Focus();
                            }
                        }
                        else
                        {
                            // Items that are not weighed get an integer mask; typed mode prefills
                            // QUANTITY, scale mode prefills YH_QUANTITY.
                            txtQuantity.Text = null;
                            if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "d";
                                txtQuantity.Text = dcModel.QUANTITY == null ? "0.00" : dcModel.QUANTITY.ToString();
                            }
                            else
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "d";
                                txtQuantity.Text = dcModel.YH_QUANTITY == null ? "0.00" : dcModel.YH_QUANTITY.ToString();
                            }
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            lblProductWeight.Visible = false;
                            txtQuantity.Focus();
                        }
                    }
                    else
                    {
                        // When every item is signed, productM is cleared and the panel hidden, so
                        // the secondary screen below receives null.
                        productM = null;
                        panelProduct.Visible = false;
                    }

                    if (commandItems != null && commandItems.Count > 0)
                    {
                        int Count = commandItems.Count(p => p.SIGN == false);
                        if (Count > 0)
                        {
                            // IndexOf gives dcModel's position in the list, and GetRowHandle turns
                            // that data index into the grid's row handle, so the focus lands on
                            // the right row even if the view orders rows differently.
                            int index = commandItems.IndexOf(dcModel);
                            gvDataPlan.FocusedRowHandle = gvDataPlan.GetRowHandle(index);

                            // Each call starts a new thread running SendNext so the UI is not held
                            // up; once everything is signed, an empty product id is sent instead.
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                Thread scanThread = new Thread(new ParameterizedThreadStart(SendNext));
                                scanThread.Start(dcModel.PRODUCT_ID);
                            }
                        }
                        else
                        {
                            gvDataPlan.FocusedRowHandle = gvDataPlan.RowCount - 1;
                            if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                            {
                                Thread scanThread = new Thread(new ParameterizedThreadStart(SendNext));
                                scanThread.Start("");
                            }
                        }

                        //副屏销售
                        if (onLineSubCustomerScreen != null)
                        {
                            // The secondary screen receives the whole plan list and the row just
                            // focused.
                            onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        }
                    }
                }

                // The secondary screen shows productM only while the panel is visible, and null
                // otherwise.
                if (onLineSubCustomerScreen != null && panelProduct.Visible ==true)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(productM);
                }
                else if (onLineSubCustomerScreen != null)
                {
                    onLineSubCustomerScreen.ShowPorductPanl(null);
                }
            }
            catch (Exception ex)
            {
                LogHelpler.WriteLog("deliveryData" + ex.Message);
            }

            // texts records which entry is active: 2 when the quantity box is disabled and 1
            // otherwise. A box that is hidden but still enabled also gives 2.
            if (txtQuantity.Enabled.Equals(false) || txtQuantity.Visible.Equals(false))
            {
                texts = 2;
            }
            else
            {
                texts = 1;
            }
        }

        /// <summary>
        /// Hides the panel, empties both lists in place so any other holder of the same list
        /// instances also sees them empty, unbinds both grids and then calls data().
        /// </summary>
        private void autoData()
        {
            panelProduct.Visible = false;
            if (dimList != null)
            {
                dimList.Clear();
            }
            if (commandItems != null)
            {
                commandItems.Clear();
            }

            gcData.DataSource = null;
            gcDataPlan.DataSource = null;

            data();
        }

        private void btnAddProduct_Click(object sender, EventArgs e)
        {
            // Every product added by hand gets a delivery price of 1 in both DELIVERY_PRICE and
            // DELIVERY_PRICE_1.
            int priceLabel = 1;
            try
            {
                // The click is refused while the panel shows a planned item that was not added by
                // hand, or while the start button no longer shows its idle caption. Once pModel is
                // set, the first condition is false, so another product can be added over a
                // hand-added one.
                if ((panelProduct.Visible == true && null != dcModel && null == pModel)
                    || !btnStartDelivery.Text.Equals("开始自动配送"))
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("当前正在进行自动配送,请先停止!", "提示信息", PosCommons.UI.MsgBoxType.ABORTIGNORE, 30);
                    return;
                }
                // In scale mode the scale must be tared first, unless scaleType is "SG", which
                // skips the check. The scale client chain is read directly, so any exception from
                // it reaches the catch below.
                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (PosCommons.Model.Temp.AttratiItem.scaleType != "SG"
                        && sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == IND880.Advance.APIClient.APIServiceReference.enumScaleWeighingMode.GrossWeighing)
                    {
                        PosCommons.UI.MessageUtil.ShowMessageBox("请先去皮!", "提示信息", PosCommons.UI.MsgBoxType.ABORTIGNORE, 30);
                        return;
                    }
                }
                // A store must be selected first, because sdcModel is passed to the product choice
                // dialog together with urlNet.
                if (sdcModel == null)
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox("请先选择门店", "提示信息", PosCommons.UI.MsgBoxType.OK);
                    return;
                }
                OnLineProductChoice olpc = new OnLineProductChoice(sdcModel, urlNet);
                olpc.ShowIcon = false;
                olpc.ShowInTaskbar = false;
                // The code continues only when the modal dialog returns OK and its pm is not null.
                DialogResult dr = olpc.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    if (olpc.pm != null)
                    {
                        // Resets the entry for the new product: weight shortage disabled, quantity
                        // 0, weight 0.00 and delivery quantity 1.
                        btnWeightShortage.Enabled = false;
                        txtQuantity.Text = "0";
                        lblProductWeight.Text = "0.00";
                        txtDeliveryQuantity.Text = "1";
                        pModel = olpc.pm;
                        pModel.DELIVERY_PRICE = priceLabel;
                        pModel.DELIVERY_PRICE_1 = priceLabel;
                        pModel.SALE_PRICE = pModel.SALE_PRICE;
                        panelProduct.Visible = true;
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE ?? 0, 2).ToString();

                        // Mirrors the unit handling in deliveryData but uses PRIMARY_UNIT. A
                        // weighed product in typed mode only switches the mask and keeps the "0"
                        // set above, while a product that is not weighed, in scale mode, starts
                        // with an empty quantity box.
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                                txtDeliveryQuantity.Focus();
                            }
                            if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "f";
                            }

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT) && PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                            {
                                this.txtQuantity.Properties.Mask.EditMask = "d";
                            }
                            else
                            {
                                txtQuantity.Text = "";
                            }
                            lblProductWeight.Visible = false;
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            txtQuantity.Focus();
                        }
                        //副屏
                        if (onLineSubCustomerScreen != null)
                        {
                            // The secondary screen receives the dialog's pm, the same object now
                            // held in pModel.
                            onLineSubCustomerScreen.ShowPorductPanl(olpc.pm);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in this handler, including the tare check, shows this same
                // message, and the details are logged only at Debug level.
                PosCommons.UI.MessageUtil.ShowMessageBox("预置键加载失败，请稍后再试！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                logger.Debug("预置键异常：" + ex.Message);
            }

            // Unlike deliveryData, texts is keyed on Visible here: a weighed product in scale mode
            // hides the box and gives 2.
            if (txtQuantity.Visible.Equals(false))
            {
                texts = 2;
            }
            else
            {
                texts = 1;
            }
        }

        /// <summary>
        /// pageS is the number of rows per page. pageT is RowCount divided by pageS, rounded up,
        /// and currentP is (handle + 1) divided by pageS, rounded up. With pageS 5, 12 rows and the
        /// focus on handle 7, pageT is 3 and currentP is 2. A handle of -1 gives 0, which is raised
        /// to 1.
        /// </summary>
        private void gvData_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            pageT = gvData.RowCount / pageS;
            if (gvData.RowCount % pageS > 0)
            {
                pageT += 1;
            }
            currentP = (e.FocusedRowHandle + 1) / pageS;
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP += 1;
            }
            if (currentP == 0)
            {
                currentP = 1;
            }
            // Page-up is disabled only on row 0, and page-down only on the last row.
            if (e.FocusedRowHandle == 0)
            {
                btnDeliveryPUP.Enabled = false;
            }
            else
            {
                btnDeliveryPUP.Enabled = true;
            }
            if (e.FocusedRowHandle == gvData.RowCount - 1)
            {
                btnDeliveryPDown.Enabled = false;
            }
            else
            {
                btnDeliveryPDown.Enabled = true;
            }

            //副屏
            if (onLineSubCustomerScreen != null)
            {
                // The secondary screen receives dimList and the focused row.
                onLineSubCustomerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);
            }
        }

        /// <summary>
        /// On page 1 the focus goes to row 0. Otherwise it moves to the first row of the current
        /// page, or, if the focus is already there, to the first row of the previous page. With
        /// pageS 5, handle 7 moves to 5, and handle 5 moves to 0.
        /// </summary>
        private void btnDeliveryPUP_Click(object sender, EventArgs e)
        {
            if (currentP * pageS - pageS > 0)
            {
                int ii = 0;
                if (gvData.FocusedRowHandle % pageS == 0)
                {
                    ii = 1;
                }
                gvData.FocusedRowHandle = (currentP - 1 - ii) * pageS;
            }
            else
            {
                gvData.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// Moves to the first row of the next page, or to the last row when no next page exists.
        /// With pageS 5 and 12 rows, handle 7 moves to 10, and handle 11 stays at 11.
        /// </summary>
        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            if ((currentP - 1) * pageS + pageS < gvData.RowCount)
            {
                gvData.FocusedRowHandle = (currentP - 1) * pageS + pageS;
            }
            else
            {
                gvData.FocusedRowHandle = gvData.RowCount - 1;
            }
        }

        /// <summary>
        /// Same paging rule as btnDeliveryPUP_Click, using the plan grid's pageSP and currentPP.
        /// </summary>
        private void btnPlanPUp_Click(object sender, EventArgs e)
        {
            if (currentPP * pageSP - pageSP > 0)
            {
                int ii = 0;
                if (gvDataPlan.FocusedRowHandle % pageSP == 0)
                {
                    ii = 1;
                }
                gvDataPlan.FocusedRowHandle = (currentPP - 1 - ii) * pageSP;
            }
            else
            {
                gvDataPlan.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// Same rule as btnDeliveryPDown_Click for the plan grid.
        /// </summary>
        private void btnPlanPDown_Click(object sender, EventArgs e)
        {
            if ((currentPP - 1) * pageSP + pageSP < gvDataPlan.RowCount)
            {
                gvDataPlan.FocusedRowHandle = (currentPP - 1) * pageSP + pageSP;
            }
            else
            {
                gvDataPlan.FocusedRowHandle = gvDataPlan.RowCount - 1;
            }
        }

        /// <summary>
        /// Same page arithmetic as gvData_FocusedRowChanged, using pageSP, pageTP and currentPP,
        /// but without updating the secondary screen; deliveryData sends the plan to it instead.
        /// </summary>
        private void gvDataPlan_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            pageTP = gvDataPlan.RowCount / pageSP;
            if (gvDataPlan.RowCount % pageSP > 0)
            {
                pageTP += 1;
            }
            currentPP = (e.FocusedRowHandle + 1) / pageSP;
            if ((e.FocusedRowHandle + 1) % pageSP > 0)
            {
                currentPP += 1;
            }
            if (currentPP == 0)
            {
                currentPP = 1;
            }
            if (e.FocusedRowHandle == 0)
            {
                btnPlanPUp.Enabled = false;
            }
            else
            {
                btnPlanPUp.Enabled = true;
            }
            if (e.FocusedRowHandle == gvDataPlan.RowCount - 1)
            {
                btnPlanPDown.Enabled = false;
            }
            else
            {
                btnPlanPDown.Enabled = true;
            }
        }

        /// <summary>
        /// A non-empty docId requests that document; an empty one requests the latest delivery for
        /// the login's store and this scaleId. The button is disabled for the request, and only the
        /// success branch enables it again.
        /// </summary>
        private void print(string docId)
        {
            try
            {
                btnPrint.Enabled = false;
                StringBuilder printJson = new StringBuilder();
                if (docId != "")
                {
                    printJson.Append("{\"docId\":\"" + docId + "\"}");
                }
                else
                {
                    printJson.Append("{\"factoryId\":\"" + PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID + "\",\"scaleId\":\"" + scaleId + "\"}");
                }

                string urlpath = urlNet + "api/system/factory/delivery/print";
                string outString = MainProject.RestClient.postHttp(urlpath, printJson.ToString());
                // The reply must parse as a JSON object with a "msg" key, or an exception reaches
                // the catch below before the success test runs.
                JObject outOne = (JObject)JsonConvert.DeserializeObject(outString);
                string error = outOne["msg"].ToString();
                // Success means the reply's code is "0"; otherwise msg is shown as an error and nothing is printed.
                if ("0".Equals(outOne["code"].ToString()))
                {
                    btnPrint.Enabled = true;
                    // printOrderData receives the parsed reply; headers, items and boxItems are
                    // read right after it.
                    printOrderData(outOne);
                }
                else
                {
                    PosCommons.UI.MessageUtil.ShowMessageBox(error, "提示信息", PosCommons.UI.MsgBoxType.ERROR, 0);
                    btnPrint.Enabled = true;
                    return;
                }

                // The template runs only when both headers and items hold entries. It is called by
                // name through DllInvoke, a false output shows a failure message, and a null
                // output is ignored.
                if (headers.Count > 0 && items.Count > 0)
                {
                    object output;
                    PosCommons.Moudule.DLL.DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate", new object[] { headers, items, boxItems }, out output);
                    if (output != null)
                    {
                        if (!(bool)output)
                        {
                            PosCommons.UI.MessageUtil.ShowMessageBox("打印失败.", 3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                btnPrint.Enabled = true;
                logger.Debug("打印上笔异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Passes an empty docId, so print requests the latest delivery note for this scale.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {

            try
            {
                string lpnCode = "";
                print(lpnCode);
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("重打上笔失败，请稍后再试！", "提示信息", PosCommons.UI.MsgBoxType.OK);
                logger.Debug("重打上笔数据异常：" + ex.Message);
            }
        }
    }
}
