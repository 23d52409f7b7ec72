/*
 * Drives the manual-delivery form's order selection, printing, scale reading, tare handling,
 * voiding and keyboard shortcuts. Picking a delivery command and then a production plan loads that
 * order's items into deliveryCommandItemModel. It pushes them to the customer display chosen by
 * subScreen and, when a controller IP is set, sends the product list on a background thread. For
 * SG scales a polling thread calls read_standard about every 100 ms and passes each buffer to
 * showWeight, which re-posts itself to the UI thread; quitFlag and threadScale coordinate stopping
 * and restarting that poller. Other scale types start a thread running weight, or go through the
 * sHelper client for tare. Tare state is shared through tWeight and BoxWeight.tare_weight, and
 * voiding either keeps the order loaded or drops all order state depending on the ally value the
 * update returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;
using System.Threading;
using PosCommons.Model.UserModel;
using ManualDistribute.BLL;
using PosCommons.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.ProductStore;
using PosCommons.Database;
using PosCommons.Moudule;
using PosCommons.Moudule.DLL;
using NLog;
using IND880.Advance.APIClient.APIServiceReference;
using MES.WMS.Common.SPMES_PTL_API;
using IND880.Advance.APIClient;
using System.Net.NetworkInformation;
using PosCommons.CommonMethod;
using PosCommons;

namespace ManualDistribute
{
    /// <summary>
    /// 手动配送
    /// </summary>
    public partial class ManualDelivery : BaseForm
    {
        #region 要货单选择
        /// <summary>
        ///  要货单选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceDC_Click(object sender, EventArgs e)
        {
            // Two dialogs must both return OK in sequence: first the delivery command, then a
            // production plan. deliveryCommandHeaderModel is overwritten as soon as the first
            // dialog returns OK, so cancelling the plan dialog still leaves the new header in
            // place while the items, store and grid keep their earlier contents.
            DeliveryCommandForm dcform = new DeliveryCommandForm();
            dcform.ShowIcon = false;
            dcform.ShowInTaskbar = false;
            if (DialogResult.OK == dcform.ShowDialog())
            {
                deliveryCommandHeaderModel = dcform.header;
                if (deliveryCommandHeaderModel != null)
                {
                    ProductPlan choicePlanform = new ProductPlan();
                    choicePlanform.ShowIcon = false;
                    choicePlanform.ShowInTaskbar = false;
                    choicePlanform.StartPosition = FormStartPosition.CenterParent;
                    if (DialogResult.OK == choicePlanform.ShowDialog())
                    {
                        pdpmo = choicePlanform.pdpm;
                        // Items for the chosen document, the current scale and the chosen plan are
                        // filled into deliveryCommandItemModel by ref. Everything below runs only
                        // when the flag is "S"; on any other flag the displays, store labels, grid
                        // and temp data are left as they were.
                        ReturnBaseModel retB = DbBLL.DeliveryCommandItemDataById2(deliveryCommandHeaderModel.DOC_ID, scaleId, pdpmo.PLAN_ID,ref deliveryCommandItemModel);
                        if (retB.flag.Equals("S"))
                        {
                            // subScreen equal to "1" routes output to customerScreen and any other
                            // value to subCustomerScreen. Both branches make the same calls. When
                            // the chosen screen object is null, nothing is shown and the product
                            // list is not sent either, because the send is nested inside that null
                            // check.
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.PlanBindData(deliveryCommandItemModel, 0);
                                    customerScreen.StoreData(dcform.header.STORE_NAME_TO);
                                    if (fm != null)
                                    {
                                        customerScreen.FacilityData(fm.FACILITY_NAME);
                                    }
                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        // The product list is sent on its own thread so the UI is
                                        // not blocked while SendProductList runs; the item model
                                        // is handed over as the thread's start argument.
                                        System.Threading.Thread sendProduct = new Thread(new ParameterizedThreadStart(this.SendProductList));
                                        sendProduct.Start(deliveryCommandItemModel);
                                    }
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.PlanBindData(deliveryCommandItemModel, 0);
                                    subCustomerScreen.StoreData(dcform.header.STORE_NAME_TO);
                                    if (fm != null)
                                    {
                                        subCustomerScreen.FacilityData(fm.FACILITY_NAME);
                                    }
                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        System.Threading.Thread sendProduct = new Thread(new ParameterizedThreadStart(this.SendProductList));
                                        sendProduct.Start(deliveryCommandItemModel);
                                    }
                                }
                            }
                            #region 门店配置
                            // A fresh ProductStoreModel is built from the header's destination
                            // store, replacing whatever store the previous order used.
                            psm = null;
                            psm = new ProductStoreModel();
                            psm.PRODUCT_STORE_ID = deliveryCommandHeaderModel.PRODUCT_STORE_ID_TO;
                            psm.STORE_NAME = deliveryCommandHeaderModel.STORE_NAME_TO;
                            psm.GEO_NAME = deliveryCommandHeaderModel.GEO_NAME;
                            // Each of the three codes is resolved by getStoreStatus from a
                            // category key plus the header's raw value. The store label then reads
                            // as the store name followed by productStoreTypeId, storeStatusId and
                            // brandCode in parentheses, separated by commas.
                            storeStatusId = getStoreStatus("1041", deliveryCommandHeaderModel.STORE_STATUS_ID);
                            productStoreTypeId = getStoreStatus("1040", deliveryCommandHeaderModel.PRODUCT_STORE_TYPE_ID);
                            brandCode = getStoreStatus("1003", deliveryCommandHeaderModel.BRAND_CODE);
                            lblStoreName.Text = deliveryCommandHeaderModel.STORE_NAME_TO + "(" + productStoreTypeId + "," + storeStatusId + "," + brandCode + ")";
                            // A header without a posting date shows an empty label rather than a
                            // default date; otherwise the date is formatted as year-month-day.
                            if (!deliveryCommandHeaderModel.POSTING_DATE.HasValue)
                            {
                                label30.Text = "";
                            }
                            else
                            {
                                label30.Text = Convert.ToDateTime(deliveryCommandHeaderModel.POSTING_DATE).ToString("yyyy-MM-dd");
                            }
                            // Null mode, group, carrier mode, carrier plan and billing values are
                            // replaced by empty strings, so every StoreList selector always
                            // receives a non-null FX_CODE.
                            if (deliveryCommandHeaderModel.PS_MODE == null)
                            {
                                StoreList.DMode.FX_CODE = "";
                            }
                            else
                            {
                                StoreList.DMode.FX_CODE = deliveryCommandHeaderModel.PS_MODE;
                            }
                            if (deliveryCommandHeaderModel.PS_GROUP == null)
                            {
                                StoreList.cbtypeMode.FX_CODE = "";
                            }
                            else
                            {
                                StoreList.cbtypeMode.FX_CODE = deliveryCommandHeaderModel.PS_GROUP;
                            }
                            if (deliveryCommandHeaderModel.CARRIER_MODE == null)
                            {
                                StoreList.cbModeMode.FX_CODE = "";
                            }
                            else
                            {
                                StoreList.cbModeMode.FX_CODE = deliveryCommandHeaderModel.CARRIER_MODE;
                            }
                            if (deliveryCommandHeaderModel.CARRIER_PLAN == null)
                            {
                                StoreList.cbPlanMode.FX_CODE = "";
                            }
                            else
                            {
                                StoreList.cbPlanMode.FX_CODE = deliveryCommandHeaderModel.CARRIER_PLAN;
                            }
                            if (deliveryCommandHeaderModel.CARRIER_BILLING == null)
                            {
                                StoreList.cbChargingMode.FX_CODE = "";
                            }
                            else
                            {
                                StoreList.cbChargingMode.FX_CODE = deliveryCommandHeaderModel.CARRIER_BILLING;
                            }
                            // This test is the same one used for DMode above; a null PS_MODE also
                            // means an empty delivery-mode label.
                            if (deliveryCommandHeaderModel.PS_MODE == null)
                            {
                                label7.Text = "";
                            }
                            else
                            {
                                // The delivery-mode display name is looked up by joining the
                                // command header to the parameter content table on FX_CODE,
                                // filtered by a category code, the mode and this document. Single
                                // quotes are doubled before formatting; when no row comes back,
                                // the label is set to an empty string.
                                label7.Text = ((Func<string>)(() =>
                                {
                                    DataBase db = new DataBase();
                                    DeliveryHeaderModel dh = new DeliveryHeaderModel();
                                    string sql = string.Format(@" select  *  from  DELIVERY_COMMAND_HEADER  DCH  left  join ZDEV_PARAM_CONTENT ZPC on dch.PS_MODE=zpc.FX_CODE where ZPC.FL_CODE='1001' and DCH.PS_MODE='{0}' and  DCH.DOC_ID='{1}'", deliveryCommandHeaderModel.PS_MODE.Replace("'", "''"), (deliveryCommandHeaderModel.DOC_ID ?? "").Replace("'", "''"));
                                    DataSet ds = db.GetDataSet(sql);
                                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                                    {
                                        return ds.Tables[0].Rows[0]["FX_NAME"].ToString();
                                    }
                                    return string.Empty;
                                }))();
                            }
                            #endregion
                            // Entered rows from any previous order are cleared and the grid is
                            // unbound, so weighing for the new order starts from an empty list
                            // before deleteTemp is called.
                            if (dimList != null)
                            {
                                dimList.Clear();
                            }
                            gcData.DataSource = null;
                            Console.WriteLine(psm.STORE_NAME + "===============" + psm.GEO_NAME);
                            deleteTemp();
                        }

                    }
                }
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// Runs PrintDeliveryTemplate in PrintTemplate.Run through DllInvoke with the document id.
        /// Only a returned false shows the error box; a null return or any exception produces no
        /// message.
        /// </summary>
        private void print(string docId)
        {
            try
            {
                object retObj = null;
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "PrintDeliveryTemplate", new object[] { docId }, out retObj);
                if (retObj != null) //判断是否打印成功
                {
                    if (!(bool)retObj)
                    {
                        MessageUtil.ShowMessageBox("打印失败.", MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Asks DbBLL for the document id to print for this store and scale in "MANUAL" mode.
        /// Printing happens only when the flag is "S" and a non-empty id came back; exceptions end
        /// the click with no message.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                string printDocId = null;
                ReturnBaseModel retBasePrint = DbBLL.PrintDocId(UserLoginModel.PRODUCT_STORE_ID, "MANUAL", UserLoginModel.SCALE_ID, ref printDocId);
                if (retBasePrint.flag.Equals("S") && !string.IsNullOrEmpty(printDocId))
                {
                    print(printDocId);
                }
            }
            catch (Exception ex)
            {

            }


        }
        #endregion


        #region  获取门店收货方式配置
        /// <summary>
        /// Fills facilityId by ref and returns true when DbBLL reports "S". Otherwise it shows the
        /// returned message and returns false. Exceptions are passed on to the caller rather than
        /// handled here.
        /// </summary>
        private bool facilityData(string docId, string productStoreId, ref string facilityId)
        {
            try
            {

                ReturnBaseModel retFacility = DbBLL.DeliveryFacilityByCommandDocId(docId, productStoreId, ref facilityId);
                if (retFacility.flag.Equals("S"))
                {
                    return true;
                }
                else
                {
                    MessageUtil.ShowMessageBox(retFacility.msg, "提示信息");
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region kg杀数
        /// <summary>
        /// Sets KGConver to "Y" only when a scale id is set, the lookup returns "S" and the first
        /// row's KG_CONVER equals "Y" exactly. Every other outcome sets "N"; for example, a first
        /// row with "y" or null gives "N". An exception shows its message and leaves KGConver
        /// unchanged.
        /// </summary>
        public void getKGConver()
        {
            try
            {
                if (!string.IsNullOrEmpty(scaleId))
                {
                    List<PSDeliveryWindow> psDelivery = new List<PSDeliveryWindow>();
                    ReturnBaseModel rt = DbBLL.getKGConver(UserLoginModel.PRODUCT_STORE_ID, scaleId, ref psDelivery);
                    if (rt.flag.Equals("S"))
                    {
                        // Only the first returned row is consulted; any further rows are not read.
                        if (psDelivery[0].KG_CONVER != null)
                        {
                            if (psDelivery[0].KG_CONVER.Equals("Y"))
                            {
                                KGConver = psDelivery[0].KG_CONVER;
                            }
                            else
                            {
                                KGConver = "N";
                                return;
                            }
                        }
                        else {
                            KGConver = "N";
                            return;
                        }
                    }
                    else
                    {
                        KGConver = "N";
                    }
                }
                else
                {
                    KGConver = "N";
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }

        }
        #endregion

        #region 获取秤稳定状态
        /// <summary>
        /// Runs once the form is displayed. It reads the KG_CONVER setting first, then starts scale
        /// reading unless IS_WEIGHT is exactly "N"; a null or empty IS_WEIGHT counts as weighing
        /// enabled.
        /// </summary>
        private void ManualDelivery_Shown(object sender, EventArgs e)
        {
            try
            {

                //是否启用秤重
                getKGConver();
                LogHelpler.WriteLog("ManualDelivery_Shown UserLoginModel.IS_WEIGHT" + UserLoginModel.IS_WEIGHT);
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    // Turned off before any reader thread starts, so controls touched from those
                    // threads do not raise cross-thread exceptions.
                    CheckForIllegalCrossThreadCalls = false;
                    if (AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                        logger.Info("手动配送称台品牌：" + AttratiItem.scaleType);
                    }
                    else
                    {
                        // The thread for other scale types is created only while the field is
                        // null, so a later Shown event does not start a second one.
                        if (thread == null)
                        {
                            thread = new System.Threading.Thread(new ThreadStart(weight));
                            thread.Start();
                        }
                    }
                }
                else
                {
                    // With weighing disabled, every tare and weigh control is disabled and the
                    // carry-box option is unchecked. Amounts are then recalculated from the typed
                    // quantity in txtQuantity_EditValueChanged.
                    btnTare.Enabled = false;
                    btnClearTare.Enabled = false;
                    btnWeight.Enabled = false;
                    cbCarryBox.Enabled = false;
                    cbCarryBox.Checked = false;
                    btnFixedTare.Enabled = false;
                }
            }
            catch (Exception)
            {
                // Any failure while reading the setting or starting the reader ends in this single
                // message.
                MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息");
            }

        }

        /// <summary>
        /// 重新启动称重读取线程
        /// </summary>
        /// <returns></returns>
        private void getSgWeight()
        {
            // Stops any running poller before starting a new one, so at most one WeightThread
            // reads the scale at a time.
            killWeightThread();
            startWeightThread();
        }

        /// <summary>
        /// 停止读取线程
        /// </summary>
        private void killWeightThread()
        {
            // Setting quitFlag ends WeightThread's loop at its next check. Join blocks the calling
            // thread until that loop exits, which can take one read plus one 100 ms sleep.
            // threadScale keeps its reference afterwards, and a later call joins the already
            // finished thread.
            if (threadScale != null)
            {
                quitFlag = true;
                threadScale.Join(); //等待线程完成
            }
        }

        /// <summary>
        /// 启动读取线程
        /// </summary>
        private void startWeightThread()
        {
            // Indicators and the weight label are reset before the new thread starts, so no
            // reading from the previous session stays on screen.
            clblStable.bColor = Color.White;
            clblZero.bColor = Color.White;
            clblTara.bColor = Color.White;
            lblProductWeight.Text = "0.000";

            // quitFlag must be cleared before Start; otherwise the new loop would see the old stop
            // request and exit at once.
            quitFlag = false;
            threadScale = new Thread(new ThreadStart(WeightThread));
            threadScale.Start();
        }

        /// <summary>
        /// 子线程（读取电子秤重量）
        /// </summary>
        private void WeightThread()
        {
            // Polls about ten times a second until killWeightThread sets quitFlag.
            while (!quitFlag)
            {
                getweight();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 获取电子秤重量
        /// </summary>
        private void getweight()
        {
            // read_standard fills a 50-byte buffer. Any return other than 0xF0 is turned into an
            // exception and caught here, so a failed read skips this cycle and the screen keeps
            // the last good values.
            byte[] bytes = new byte[50];
            try
            {
                int result = read_standard(bytes);
                if (result != 0xF0) throw (new Exception(result.ToString()));
                showWeight(bytes);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 获取秤重量
        /// </summary>
        /// <param name="bytes_weight"></param>
        private void showWeight(byte[] bytes_weight)
        {
            try
            {
                // Called from the reader thread, so it re-posts itself to the UI thread with
                // BeginInvoke and returns; the actual update runs in the else branch on the UI
                // thread.
                if (InvokeRequired)
                {
                    BeginInvoke(new handleShowWeight(showWeight), new object[] { bytes_weight });
                }
                else
                {
                    //显示重量-1
                    string w = System.Text.Encoding.Default.GetString(bytes_weight, 1, 7);
                    //显示重量-2
                    String ww = System.Text.Encoding.Default.GetString(bytes_weight, 9, 7);

                    // Bytes 1 to 7 of the buffer carry the weight text and bytes 9 to 15 the tare
                    // text, both decoded with the system default encoding. The weight fills both
                    // the product and current weight labels.
                    lblProductWeight.Text = w;
                    lblCurrentWeight.Text = w;
                    lblTaraW.Text = ww;
                    if (pm != null)
                    {
                        // When the product's primary unit is WT_kg, the amount uses the scale
                        // weight; otherwise it uses the typed quantity parsed as a whole number.
                        // Both are multiplied by DELIVERY_PRICE, with null counting as 0, and
                        // rounded to two places. For example, 1.235 kg at price 10 gives 12.35,
                        // and quantity 3 at 4.5 gives 13.50. Text that fails to parse throws, and
                        // the catch skips the rest of this update.
                        if (!string.IsNullOrEmpty(pm.PRIMARY_UNIT) && pm.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            lblAmount.Text = Math.Round((string.IsNullOrEmpty(lblProductWeight.Text) ? 0 : Convert.ToDecimal(lblProductWeight.Text)) * pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString("#0.00");
                        }
                        else
                        {
                            lblAmount.Text = Math.Round((string.IsNullOrEmpty(txtQuantity.Text) ? 0 : Convert.ToInt32(txtQuantity.Text)) * pm.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString("#0.00");
                        }

                    }
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            // The customer display is given the typed quantity while the quantity
                            // box is visible, and the scale weight otherwise.
                            string qty = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                            customerScreen.ShowPorductQuantity(qty);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            string qty = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                            subCustomerScreen.ShowPorductQuantity(qty);
                        }
                    }
                    //世博衡电子秤返回数据不同
                    //bytes_weight指向的内存稳定信息-0不稳定 1稳定 2稳定超时(未调零)
                    byte b = bytes_weight[0];
                    //bytes_weight指向的内存零位信息-2零位 0非零位(未清零)
                    if ((b & 0x01) != 0) clblStable.bColor = Color.Red; else clblStable.bColor = Color.White;
                    // Byte 0 is tested bit by bit: 0x01 colours the stable indicator, 0x02 the
                    // zero indicator and 0x04 the tare indicator red, and a cleared bit turns each
                    // back to white. For example, 0x05 lights the stable and tare indicators and
                    // leaves zero white.
                    if ((b & 0x02) != 0) clblZero.bColor = Color.Red; else clblZero.bColor = Color.White;
                    //bytes_weight指向的内存皮重信息-4去皮 0无去皮
                    if ((b & 0x04) != 0) clblTara.bColor = Color.Red; else clblTara.bColor = Color.White;

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 作废
        /// <summary>
        /// Voids the current product of the loaded order only after an OK confirmation and an OK
        /// from the Verification dialog. It does nothing unless both a header and a product in pm
        /// are present.
        /// </summary>
        private void btnInvalid_Click(object sender, EventArgs e)
        {
            if (deliveryCommandHeaderModel == null)
            {
                return;
            }
            if (pm == null)
            {
                return;
            }
            DialogResult result = MessageUtil.ShowMessageBox("您确定要作废当前门店的要货单么?", "提示信息", MessageBoxButton.OKCancel);
            if (result == DialogResult.OK)
            {
                Verification verForm = new Verification();
                verForm.ShowIcon = false;
                verForm.ShowInTaskbar = false;
                if (verForm.ShowDialog() == DialogResult.OK)
                {
                    #region 要货单明细跳过
                    if (deliveryCommandHeaderModel != null)
                    {
                        string ally = "";
                        // ally comes back by ref. When it is "1", the order is dropped from the
                        // form entirely; any other value keeps the order loaded and only resets
                        // the product entry. A failed update shows its message and returns before
                        // any scale, temp or controller cleanup.
                        ReturnBaseModel retCommond = DbBLL.UpdateDeliveryCommandPlan(deliveryCommandHeaderModel.DOC_ID, pm.PRODUCT_ID, UserLoginModel.PARTY_ID, ref ally);
                        if (!retCommond.flag.Equals("S"))
                        {
                            MessageUtil.ShowMessageBox(retCommond.msg, "提示信息");
                            return;
                        };
                        #region 清除秤串口
                        // Tare is cleared through the button handler only when weighing is
                        // enabled, using the same IS_WEIGHT rule as the Shown handler.
                        if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                        {
                            btnClearTare_Click(null, null);
                        }
                        #endregion


                        deleteTemp();

                        if (ally != "1")
                        {
                            // Keeps the order open: it reselects the first category button, clears
                            // the entry fields, and refreshes the customer display with the
                            // product panel, dimList and the focused grid row.
                            btnCategory_Click(btncategory_0, null);
                            clearData();
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ShowPorductPanl(pm);
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(pm);
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }
                        else
                        {
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    // The customer display is blanked by passing null for the
                                    // product, plan, facility and store.
                                    customerScreen.ShowPorductPanl(null);
                                    customerScreen.PlanBindData(null, 0);
                                    customerScreen.FacilityData(null);
                                    customerScreen.StoreData(null);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ShowPorductPanl(null);
                                    subCustomerScreen.PlanBindData(null, 0);
                                    subCustomerScreen.FacilityData(null);
                                    subCustomerScreen.StoreData(null);
                                }
                            }
                            // Drops every piece of order state, including entered rows, grid,
                            // store label, store and delivery models, and both header and item
                            // models. The next order selection therefore starts clean, and the
                            // carry-box option is re-enabled.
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
                            lblBoxDeviationMessage.Text = "";
                            cbCarryBox.Enabled = true;
                            deliveryCommandHeaderModel = null;
                            deliveryCommandItemModel = null;
                        }
                        // Tare weight is reset in both branches once the void has succeeded.
                        tWeight = 0;
                    }
                    #endregion
                    // When a controller IP is configured, the PTL connection is closed and
                    // isNotOpen is set after every successful void, whichever branch ran.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Recomputes the amount only in manual-entry mode, where IS_WEIGHT is exactly "N". Price
        /// counts as 0 when no product is selected or its price is null. For example, quantity 2.5
        /// at price 3 gives 7.5; quantity text that is not a number throws here.
        /// </summary>
        private void txtQuantity_EditValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) && UserLoginModel.IS_WEIGHT.Equals("N"))
            {
                lblAmount.Text = Math.Round(Convert.ToDecimal(string.IsNullOrEmpty(txtQuantity.Text) ? "0" : txtQuantity.Text) * (pm == null ? 0 : pm.DELIVERY_PRICE.GetValueOrDefault()), 2).ToString();
            }
        }

        /// <summary>
        /// kep down 快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualDelivery_KeyDown(object sender, KeyEventArgs e)
        {
            // Return confirms when the product panel and quantity box are visible and the quantity
            // is positive; otherwise it confirms when the scale weight label is positive. The
            // early return prevents a second confirm in the same key press.
            if (e.KeyCode == Keys.Return)
            {
                if (panelProduct.Visible && txtQuantity.Visible && !string.IsNullOrEmpty(txtQuantity.Text) && Convert.ToDecimal(txtQuantity.Text) > 0)
                {
                    btnConfirm_Click(null, null);
                    return;
                }
                if (!string.IsNullOrEmpty(lblProductWeight.Text) && Convert.ToDecimal(lblProductWeight.Text) > 0)
                {
                    btnConfirm_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // On SG scales, F1 sends "0.1" straight to send_tare and F2 calls send_zero; other
                // scales go through the tare and clear-tare button handlers.
                if (AttratiItem.scaleType == "SG")
                {
                    send_tare("0.1");
                }
                else
                {
                    btnTare_Click(null, null);
                }

            }
            else if (e.KeyCode == Keys.F2)
            {
                if (AttratiItem.scaleType == "SG")
                {
                    int result = send_zero();
                }
                else
                {
                    btnClearTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                // F3 to F6 call the fixed-tare, weigh, complete and simpleButton1 handlers with
                // null arguments, so those handlers must not rely on sender or e.
                btnFixedTare_Click(null, null);
            }
            else if (e.KeyCode == Keys.F4)
            {
                btnWeight_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
            {
                btnComplete_Click(null, null);


            }
            else if (e.KeyCode == Keys.F6)
            {
                simpleButton1_Click(null, null);
            }

        }

        /// <summary>
        /// 固定去皮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFixedTare_Click(object sender, EventArgs e)
        {
            // Toggles fixed tare, with the button text acting as the state: "固定去皮" means apply and
            // any other text means cancel. SG scales go through send_tare and send_zero, while
            // other scales go through the sHelper client.
            try
            {
                bool f = false;
                if (AttratiItem.scaleType == "SG")
                {
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                      

                        #region 是否存在错误物品
                        // With the carry box checked, fixed tare is refused as soon as any entered
                        // row has a BOX_ID that is null or 0.
                        if (cbCarryBox.Checked && gvData.RowCount > 0)
                        {
                            int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (count > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                return;
                            }
                        }
                        #endregion
                        TareWeightModel ret = null;
                        // The SG path reloads the fixed tare weight from the database on every
                        // apply. A failed lookup, or a missing or non-positive weight, stops
                        // before anything is sent to the scale.
                        ReturnBaseModel r = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "FIXEC_TARE", ref ret);
                        if (!r.flag.Equals("S"))
                        {
                            MessageUtil.ShowMessageBox(r.msg, "提示信息");
                            return;
                        }

                        if (ret == null || ret.WEIGHT == null || ret.WEIGHT <= 0)
                        {
                            MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                            return;
                        }
                        // The loaded weight is cached in BoxWeight.tare_weight, sent to the scale,
                        // kept in tWeight for later calculations and shown as tare; the labels
                        // then switch to fixed-tare mode.
                        BoxWeight.tare_weight = ret.WEIGHT.GetValueOrDefault();
                        send_tare(BoxWeight.tare_weight.ToString());
                        tWeight = BoxWeight.tare_weight;
                        lblTaraW.Text = Convert.ToDecimal(tWeight).ToString();
                        btnFixedTare.Text = "取消固定去皮";
                        lblTare.Text = "固定去皮";
                        lblTare.ForeColor = Color.Red;
                        label3.Text = "固定去皮:";
                        label3.ForeColor = Color.Red;

                    }
                    else
                    {
                        // Cancelling on SG zeroes the scale, clears tWeight and resets the labels
                        // and customer panel whatever send_zero returns.
                        int result = send_zero();

                        tWeight = 0;
                        lblTaraW.Text = "0.000";
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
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
                }
                else
                {
                    #region 电子秤
                    if (btnFixedTare.Text.Equals("固定去皮"))
                    {
                        // Every link of the client chain is checked; a missing object or a
                        // disconnected client ends the click with no message.
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                        // Refuses when the scale is already in net weighing mode, because a tare
                        // has already been applied.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.ScaleWeighingMode == enumScaleWeighingMode.NetWeighing)
                        {
                            MessageUtil.ShowMessageBox("已去皮,不能固定去皮.", "提示信息");
                            return;
                        }
                        #region 是否存在错误物品
                        if (cbCarryBox.Checked && gvData.RowCount > 0)
                        {
                            int count = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                            if (count > 0)
                            {
                                MessageUtil.ShowMessageBox("已录入商品,不能固定去皮!", "提示信息");
                                return;
                            }
                        }
                        #endregion
                        // Unlike the SG path, the database is read only while the cached
                        // BoxWeight.tare_weight is 0; a nonzero cached value is sent again without
                        // reloading.
                        if (BoxWeight.tare_weight == 0)
                        {
                            TareWeightModel ret = null;
                            ReturnBaseModel r = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "FIXEC_TARE", ref ret);
                            if (!r.flag.Equals("S"))
                            {
                                MessageUtil.ShowMessageBox(r.msg, "提示信息");
                                return;
                            }

                            if (ret == null || ret.WEIGHT == null || ret.WEIGHT <= 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.tare_weight = ret.WEIGHT.GetValueOrDefault();
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            //去皮
                            f = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            // A false result from TareScale ends the click without changing
                            // tWeight, the labels or the button text.
                            if (!f) return;
                        }
                        else {
                            if (sHelper == null) return;
                            if (sHelper.m_Client == null) return;
                            if (!sHelper.m_Client.IsConnected) return;
                            if (sHelper.m_Client.Terminal == null) return;
                            if (sHelper.m_Client.Terminal.CurrentScale == null) return;
                            //去皮
                            f = sHelper.TareScale((double)BoxWeight.tare_weight, false);
                            if (!f) return;
                        }
                       

                        // The labels switch only when the scale reports net weighing mode after
                        // taring; otherwise tWeight keeps its previous value and the button stays
                        // in apply mode.
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == enumScaleWeighingMode.NetWeighing)
                        {
                            tWeight = BoxWeight.tare_weight;
                            btnFixedTare.Text = "取消固定去皮";
                            lblTare.Text = "固定去皮";
                            lblTare.ForeColor = Color.Red;
                            label3.Text = "固定去皮:";
                            label3.ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        if (sHelper == null) return;
                        if (sHelper.m_Client == null) return;
                        if (!sHelper.m_Client.IsConnected) return;
                        if (sHelper.m_Client.Terminal == null) return;
                        if (sHelper.m_Client.Terminal.CurrentScale == null) return;

                        // tWeight is reset to 0 straight after ClearScale, but the labels, button
                        // text and customer panel reset only when the scale then reports gross
                        // weighing mode.
                        sHelper.ClearScale();
                        tWeight = 0;
                        if (sHelper.m_Client.Terminal.CurrentScale.GetWeighingMode() == enumScaleWeighingMode.GrossWeighing)
                        {
                            tWeight = 0;
                            btnFixedTare.Text = "固定去皮";
                            lblTare.Text = "皮重";
                            lblTare.ForeColor = Color.Black;
                            label3.Text = "皮量(KG):";
                            label3.ForeColor = SystemColors.HotTrack;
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
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // An exception from either scale path is shown as a message box.
                MessageUtil.ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// 上翻
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategoryUp_Click(object sender, EventArgs e)
        {
            // Moves the category buttons back one page. Down is re-enabled first, since stepping
            // back always leaves a later page to return to.
            btnCategoryDown.Enabled = true;
            //一共有几页
            int totolPage = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));
            if (currentCategoryPage > 1)
            {
                currentCategoryPage--;
                for (int i = 0; i < cbuttons.Count; i++)
                {
                    // Button i on page p shows categoryList[i + (p - 1) * 4]. For example, moving
                    // from page 3 to page 2 shows items 4 to 7 on buttons 0 to 3.
                    cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                    cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FX_CODE;
                }
                // Up is disabled on reaching page 1, and the else branch also disables it when
                // pressed while already on page 1.
                if (currentCategoryPage == 1)
                {
                    btnCategoryUp.Enabled = false;
                }
            }
            else
            {
                btnCategoryUp.Enabled = false;
            }
        }
    }
}
