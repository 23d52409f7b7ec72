/*
 * Loads one store's delivery command from a JSON payload into shared form fields (sdcModel,
 * sdcmList, commandItems) and binds the planned items to the plan grid. When a controller address
 * is set, it also hands those items to SendProductList on a background thread. Yidata and
 * YiBoxdata then query the server, by the current DOC_ID and scaleId, for already-sorted items and
 * for the next box number (maxBox). The delete handlers remove the focused sorted row, the last
 * box or everything from dimList, and clear the SIGN flag on the matching command items. They then
 * rewrite the local data.txt through deleteTemp and saveProduct and refresh deliveryData and the
 * customer screen. btnDeleteAllProduct_Click shows the deleteType panel and calls noBtnClick, and
 * the panel's choice handlers hide it and call btnClick when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.UI;
using System.IO;
using System.Threading;
using DevExpress.XtraGrid.Columns;
using System.Drawing;
using MainProject;
using System.Net.Sockets;
using System.Security.Cryptography;
using PrintTemplate;
using PosCommons.Model.UserModel;
using Newtonsoft.Json.Linq;
using PosCommons;
namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        /// <summary>
        /// Expects jo["data"] to hold one store's header plus an "items" array. sdcModel and
        /// sdcmList are replaced before any field is read, so a failure partway through leaves a
        /// partly filled header rather than the previous store's. Any exception, from parsing, a
        /// missing key or a bad number, ends in the catch with a generic load-failure message.
        /// </summary>
        public void queryOrderData(JObject jo)
        {
            try
            {
                // The data token is serialised and parsed again as an object; if it is not a JSON
                // object, JObject.Parse throws and the catch reports the failure.
                JObject result = JObject.Parse(jo["data"].ToString());
                List<StoreDeliveryCommandModel> lsdcModel = new List<StoreDeliveryCommandModel>();
                sdcModel = new StoreDeliveryCommandModel();
                sdcmList = new List<StoreDeliveryCommandModel>();
                // An empty data object takes the else branch, which blanks the customer screen's
                // store name and tells the operator there is nothing to deliver.
                if (result != null && result.Count > 0)
                {
                    StoreDeliveryCommandModel sdcModelDto = new StoreDeliveryCommandModel();
                    // Each key is read through ToString: an absent key gives null and throws,
                    // while a JSON null or "" gives an empty string, so that field is simply left
                    // unset.
                    if (!string.IsNullOrEmpty(result["docId"].ToString()))
                    {
                        sdcModelDto.DOC_ID = result["docId"].ToString();
                        sdcModel.DOC_ID = result["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["storeName"].ToString()))
                    {
                        sdcModelDto.STORE_NAME = result["storeName"].ToString();
                        lblStoreName.Text = result["storeName"].ToString();
                    }
                    // The plural storeNames key fills sdcModel.STORE_NAME, which
                    // NotSingleReturn_Click later shows in its start-delivery message; the
                    // singular storeName feeds only the label and the local DTO.
                    if (!string.IsNullOrEmpty(result["storeNames"].ToString()))
                    {
                        sdcModel.STORE_NAME = result["storeNames"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["orgtype"].ToString()))
                    {
                        sdcModel.PRODUCT_STORE_TYPE_ID = result["orgtype"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["storeStatus"].ToString()))
                    {
                        string stype = result["storeStatus"].ToString();
                        // Only the one fixed open-status label maps to OPEN; any other non-empty
                        // status maps to the close code.
                        if (stype == "营业中")
                        {
                            sdcModel.STORE_STATUS_ID = "OPEN";
                        }
                        else
                        {
                            sdcModel.STORE_STATUS_ID = "ClOSE";
                        }
                    }
                    if (!string.IsNullOrEmpty(result["storeBrand"].ToString()))
                    {
                        sdcModel.BRAND_NAME = result["storeBrand"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["factoryName"].ToString()))
                    {
                        lblFacilityName.Text = result["factoryName"].ToString();
                        sdcModel.FACTORY_NAME = result["factoryName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["storeId"].ToString()))
                    {
                        sdcModel.PRODUCT_STORE_ID = result["storeId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["postingDate"].ToString()))
                    {
                        // The date is parsed with the current culture and shown on the form as
                        // yyyy-MM-dd, e.g. a parsed value of 5 March gives "….-03-05".
                        sdcModel.POSTING_DATE = Convert.ToDateTime(result["postingDate"].ToString());
                        postingDate.Text = Convert.ToDateTime(result["postingDate"].ToString()).ToString("yyyy-MM-dd");
                    }
                    if (!string.IsNullOrEmpty(result["geoName"].ToString()))
                    {
                        sdcModel.GEO_NAME = result["geoName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(result["psMode"].ToString()))
                    {
                        // Only the text after the first '-' is kept: "A-B" gives "B", and "A-B-C"
                        // also gives "B". A value without '-' makes index 1 out of range, and the
                        // catch reports a load failure.
                        sdcModel.PS_MODE = result["psMode"].ToString().Split('-')[1].ToString();
                        lab_psmode.Text = sdcModel.PS_MODE;
                    }
                    // sdcmList ends up with this single header, and it is the same object as
                    // sdcModel, not a copy.
                    sdcmList.Add(sdcModel);
                    // The items key must be present; if it is absent, ToString on null throws
                    // before any item is read.
                    JArray orderItemArray = JArray.Parse(result["items"].ToString());
                    // commandItems is replaced even when the array is empty, so items from an
                    // earlier store never carry over.
                    commandItems = new List<DeliveryCommandItemDtlModel>();
                    if (orderItemArray.Count > 0)
                    {
                        foreach (var item in orderItemArray)
                        {
                            JObject jobject = (JObject)item;
                            // dcModel is a form field used as the per-item cursor. It is set to
                            // null after the loop so that later code does not see the last parsed
                            // item as the current one.
                            dcModel = new DeliveryCommandItemDtlModel();
                            if (!string.IsNullOrEmpty(jobject["productId"].ToString()))
                            {
                                dcModel.PRODUCT_ID = jobject["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jobject["productName"].ToString()))
                            {
                                dcModel.PRODUCT_NAME = jobject["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jobject["primaryUnit"].ToString()))
                            {
                                dcModel.PRIMARY_UNIT = jobject["primaryUnit"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jobject["quantity"].ToString()))
                            {
                                // Numeric fields go through Convert.ToDecimal or ToInt32 with the
                                // current culture; non-numeric text throws and aborts the whole
                                // load.
                                dcModel.QUANTITY = Convert.ToDecimal(jobject["quantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["minorQuantity"].ToString()))
                            {
                                dcModel.MINOR_QUANTITY = Convert.ToDecimal(jobject["minorQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["yhQuantity"].ToString()))
                            {
                                dcModel.YH_QUANTITY = Convert.ToDecimal(jobject["yhQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["deliveryQuantity"].ToString()))
                            {
                                dcModel.DELIVERY_QUANTITY = Convert.ToDecimal(jobject["deliveryQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["boxId"].ToString()))
                            {
                                dcModel.BOX_ID = Convert.ToInt32(jobject["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["lineNo"].ToString()))
                            {
                                dcModel.LINE_NO = Convert.ToInt32(jobject["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(jobject["docId"].ToString()))
                            {
                                dcModel.DOC_ID = jobject["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jobject["tare"].ToString()))
                            {
                                dcModel.TARE = Convert.ToDecimal(jobject["tare"].ToString());
                            }
                            // SALE_UNIT is filled from the same primaryUnit key as PRIMARY_UNIT,
                            // so the two are always equal here.
                            if (!string.IsNullOrEmpty(jobject["primaryUnit"].ToString()))
                            {
                                dcModel.SALE_UNIT = jobject["primaryUnit"].ToString();
                            }
                            // price and packWegiht fall back to 0 when empty. The other numeric
                            // fields keep the model's default instead.
                            if (!string.IsNullOrEmpty(jobject["price"].ToString()))
                            {
                                dcModel.DELIVERY_PRICE = Convert.ToDecimal(jobject["price"].ToString());
                            }
                            else
                            {
                                dcModel.DELIVERY_PRICE = 0;
                            }
                            if (!string.IsNullOrEmpty(jobject["packWegiht"].ToString()))
                            {
                                dcModel.PACK_WEGIHT = Convert.ToDecimal(jobject["packWegiht"].ToString());
                            }
                            else
                            {
                                dcModel.PACK_WEGIHT = 0;
                            }
                            if (!string.IsNullOrEmpty(jobject["packType"].ToString()))
                            {
                                dcModel.PACK_TYPE = jobject["packType"].ToString();
                            }
                            if (!string.IsNullOrEmpty(jobject["tareType"].ToString()))
                            {
                                dcModel.TARE_TYPE = jobject["tareType"].ToString();
                            }
                            commandItems.Add(dcModel);
                        }
                        dcModel = null;
                        // The plan grid is bound directly to commandItems, so later SIGN changes
                        // on these objects are shown through the same list.
                        gcDataPlan.DataSource = commandItems;
                        LogHelpler.WriteLog("AutoDeliveryForm controllIp" + AttrClass.controllerIp);
                        // The background thread receives the same list instance the form keeps.
                        // When controllerIp is empty, nothing is sent.
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            Thread thread = new Thread(SendProductList);
                            thread.Start(commandItems);
                        }
                    }
                    else
                    {
                        gcDataPlan.DataSource = null;
                    }
                    if (onLineSubCustomerScreen != null)
                    {
                        if (sdcModel != null)
                        {
                            onLineSubCustomerScreen.StoreData(lblStoreName.Text);
                        }
                    }
                }
                else
                {
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.StoreData("");
                    }
                    MessageUtil.ShowMessageBox("无自动配送门店要货信息,请退出!", "提示信息", 5);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack, so the failing key has to be inferred
                // from the message text.
                MessageUtil.ShowMessageBox("加载订单明细异常，请稍后再试！", "提示信息", 5);
                logger.Error("失败：" + ex.Message);
            }
        }
        /// <summary>
        /// Clears the sorted grid first, so a failed or rejected request leaves it empty. It then
        /// asks selectUsedPsItems for this document and scale. A msg containing "success" (a
        /// case-sensitive substring match) passes the whole response to queryYiData, and any other
        /// msg is shown to the operator as is.
        /// </summary>
        private void Yidata()
        {
            try
            {
                gcData.DataSource = null;
                if (sdcModel == null)
                {
                    return;
                }
                string usedPsItemsUrl = urlNet + "api/system/factory/delivery/selectUsedPsItems?docId=" + sdcModel.DOC_ID + "&scaleId=" + scaleId;
                string usedPsItemsResult = RestClient.getHttp(usedPsItemsUrl);
                JObject usedPsItemsJobject = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(usedPsItemsResult);
                string strUsedMsg = usedPsItemsJobject["msg"].ToString();
                if (strUsedMsg.Contains("success"))
                {
                    queryYiData(usedPsItemsJobject);
                }
                else
                {
                    MessageUtil.ShowMessageBox(strUsedMsg, "提示信息", 5);
                    return;
                }
            }
            catch (Exception e)
            {
                MessageUtil.ShowMessageBox("已分拣数据加载失败，请稍后再试！", "提示信息", 5);
                logger.Debug("已分拣数据加载异常：" + e.Message);
            }
        }
        /// <summary>
        /// Sets maxBox, the box number for the next weighing, from the server's getMaxBox result
        /// and the local dimList. An empty data array, an empty boxId or a non-success msg leaves
        /// maxBox unchanged, and exceptions are only logged.
        /// </summary>
        private void YiBoxdata()
        {
            try
            {
                if (sdcModel == null)
                {
                    return;
                }
                string usedPsItemsUrl = urlNet + "api/system/factory/delivery/getMaxBox?docId=" + sdcModel.DOC_ID + "&scaleId=" + scaleId;
                string usedPsItemsResult = RestClient.getHttp(usedPsItemsUrl);
                JObject usedPsItemsJobject = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(usedPsItemsResult);
                string strUsedMsg = usedPsItemsJobject["msg"].ToString();
                if (strUsedMsg.Contains("success"))
                {
                    // The data token is compared as text, so only an empty array written exactly
                    // as "[]" skips parsing.
                    if (usedPsItemsJobject["data"].ToString() != "[]")
                    {
                        JArray result = JArray.Parse(usedPsItemsJobject["data"].ToString());
                        if (result != null && result.Count > 0)
                        {
                            // Only the first element's boxId is used; any further elements are
                            // ignored.
                            if (!string.IsNullOrEmpty(result[0]["boxId"].ToString()))
                            {
                                int boxId = Convert.ToInt32(result[0]["boxId"].ToString());
                                // With no sorted line here yet, the server's last box is the last box.
                                int? lastBox = dimList != null && dimList.Count > 0 ? dimList.Last().BOX_ID : boxId;
                                // Server 3 and local last 3 give maxBox 4, opening a new box.
                                // Server 3 and local last 5 give 5, reusing the local box. A local
                                // last BOX_ID of null never equals an int, so maxBox becomes 1.
                                if (boxId == lastBox)
                                {
                                    maxBox = (lastBox ?? 1) + 1;
                                }
                                else
                                {
                                    maxBox = lastBox ?? 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox(strUsedMsg, "提示信息", 5);
                    return;
                }
            }
            catch (Exception e)
            {
                logger.Debug("已分拣框数异常：" + e.Message);
            }
        }
        /// <summary>
        /// Removes the focused sorted row. When IS_WEIGHT is empty or anything but "N", the form is
        /// in whole-box weighing mode. In that mode, rows already weighed into a box (BOX_ID &gt;
        /// 0) are refused, and the operator must confirm twice. The scale is also tared before the
        /// row goes. With IS_WEIGHT "N", the row is removed at once with no prompts and no scale
        /// action.
        /// </summary>
        private void btnChoiceProductDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvData.RowCount > 0)
                {
                    DeliveryItemDtlModel item = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                    {
                        int boxId = item.BOX_ID.GetValueOrDefault();
                        if (boxId > 0)
                        {
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息", 5);
                            return;
                        }
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + item.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel, 0))
                        {
                            var dr = MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel, 0);
                            if (DialogResult.OK == dr)
                            {
                                // The handle is captured before deletion so that focus can move
                                // back one row: handle 4 becomes 3, and handle 0 stays at 0.
                                int rowhandel = gvData.FocusedRowHandle;
                                // SG scales are tared through send_tare with a fixed value. Other
                                // scales are tared at their current gross weight, so the goods
                                // still on the scale count as tare.
                                if (AttratiItem.scaleType == "SG")
                                {
                                    send_tare("0.1");
                                }
                                else
                                {
                                    double dbltare = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    sHelper.TareScale(dbltare, true);
                                }
                                gvData.DeleteSelectedRows();
                                gvData.FocusedRowHandle = rowhandel == 0 ? 0 : rowhandel - 1;
                                // Only the first command item with the same product and line that
                                // is still marked SIGN is unmarked. Duplicates keep their flag.
                                DeliveryCommandItemDtlModel dm = commandItems.Where(s => s.PRODUCT_ID == item.PRODUCT_ID && s.SIGN && s.LINE_NO == item.LINE_NO).FirstOrDefault();
                                if (dm != null)
                                {
                                    dm.SIGN = false;
                                }
                                // data.txt is always truncated first; saveProduct refills it only
                                // when rows remain, so deleting the last row leaves the file
                                // empty.
                                if (gvData.RowCount > 0)
                                {
                                    deleteTemp();
                                    saveProduct();
                                }
                                else
                                {
                                    deleteTemp();
                                }
                                deliveryData();
                                if (onLineSubCustomerScreen != null)
                                {
                                    // The customer screen is re-bound after deliveryData, using
                                    // the focus handle set above.
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                        }
                    }
                    else
                    {
                        int rowhandel = gvData.FocusedRowHandle;
                        gvData.DeleteSelectedRows();
                        gvData.FocusedRowHandle = rowhandel == 0 ? 0 : rowhandel - 1;
                        DeliveryCommandItemDtlModel dm = commandItems.Where(s => s.PRODUCT_ID == item.PRODUCT_ID && s.SIGN && s.LINE_NO == item.LINE_NO).FirstOrDefault();
                        if (dm != null)
                        {
                            dm.SIGN = false;
                        }
                        if (gvData.RowCount > 0)
                        {
                            deleteTemp();
                            saveProduct();
                        }
                        else
                        {
                            deleteTemp();
                        }
                        deliveryData();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The delete button is re-enabled on failure, so a handler that disabled it
                // elsewhere cannot leave it stuck.
                btnChoiceProductDelete.Enabled = true;
                MessageUtil.ShowMessageBox("删除单品失败，请稍后再试！", "提示信息", 5);
                logger.Debug("删除单品异常：" + ex.Message);
            }
        }
        /// <summary>
        /// Empties data.txt in the application's base directory, creating it if absent; IO errors
        /// propagate to the caller's catch.
        /// </summary>
        public void deleteTemp()
        {
            string file = AppDomain.CurrentDomain.BaseDirectory + "data.txt";
            File.WriteAllText(file, string.Empty);
        }
        /// <summary>
        /// Posts a JSON body with lineNo and docId to clearPsItem and treats code "0" as success.
        /// On success, the grid row is removed and focus steps back one row as in the single
        /// delete, then clearData, data and deliveryData rebuild the view. Any other code shows the
        /// server msg. There is no catch here, so network or parse errors reach the caller, and a
        /// null sdcModel throws.
        /// </summary>
        public void DanProduct(DeliveryItemDtlModel item, int rowhandel)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{\"lineNo\":\"" + item.LINE_NO.ToString() + "\",\"docId\":\"" + sdcModel.DOC_ID + "\"}");
            string url = urlNet.ToString() + "api/system/factory/delivery/clearPsItem";
            string result = RestClient.postHttp(url, sb.ToString());
            JObject jobject = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(result);
            string strMsg = jobject["msg"].ToString();
            if ("0".Equals(jobject["code"].ToString()))
            {
                btnChoiceProductDelete.Enabled = true;
                gvData.DeleteSelectedRows();
                gvData.FocusedRowHandle = rowhandel == 0 ? 0 : rowhandel - 1;
                clearData();
                data();
                deliveryData();
            }
            else
            {
                btnChoiceProductDelete.Enabled = true;
                MessageUtil.ShowMessageBox(strMsg, "提示信息", MsgBoxType.InputPassWordError, 5);
            }
        }
        private void btnDeleteAllProduct_Click(object sender, EventArgs e)
        {
            try
            {
                // A null dimList throws here and is reported by the catch as a delete failure.
                if (dimList.Count <= 0)
                {
                    return;
                }
                else
                {
                    deleteType.Visible = true;
                    deleteType.BringToFront();
                    // noBtnClick is called while the deleteType panel is up; Revoke_Click reverses
                    // both steps.
                    noBtnClick();
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("删除整框失败，请稍后再试！", "提示信息", 5);
                logger.Debug("btnDeleteAllProduct_Click：" + ex.Message);
            }
        }
        private void Revoke_Click(object sender, EventArgs e)
        {
            try
            {
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("删除整框返回失败！", "提示信息", 5);
                logger.Debug("Revoke_Click：" + ex.Message);
            }
        }
        /// <summary>
        /// Removes every row whose box equals the box of dimList's last row, which is the last
        /// row's box and not necessarily the largest. In weighing mode, this is refused while any
        /// row has no box (BOX_ID null or 0). This early refusal returns with the panel still shown
        /// and without btnClick.
        /// </summary>
        private void SingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                if (dimList == null || dimList.Count == 0)
                {
                    MessageUtil.ShowMessageBox("没有可删除的商品!", "提示信息", 5);
                    btnClick();
                    return;
                }
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    int dd = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (dd > 0)
                    {
                        MessageUtil.ShowMessageBox("存在未整筐称重商品,请先删除!", "提示信息", 5);
                        return;
                    }
                }
                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除前一框么?", "提示信息", MessageBoxButton.OKCancel, 0))
                {
                    // Convert.ToInt32 on a null BOX_ID gives 0, so null and 0 compare equal. For
                    // box ids [1,1,2,2], lastInt is "2": model keeps the two 1s and removeItem
                    // gets the two 2s.
                    string lastInt = Convert.ToInt32(dimList.LastOrDefault().BOX_ID).ToString();
                    List<DeliveryItemDtlModel> model = dimList.Where(t => lastInt != Convert.ToInt32(t.BOX_ID).ToString()).ToList();
                    // dbm, the box list, is filtered the same way; a null dbm stays null.
                    List<DeliveryBoxModel> boxModel = dbm == null ? null : dbm.Where(t => lastInt != Convert.ToInt32(t.BOX_ID).ToString()).ToList();
                    List<DeliveryItemDtlModel> removeItem = dimList.Where(t => lastInt == Convert.ToInt32(t.BOX_ID).ToString()).ToList();
                    // dimList is replaced by a new filtered list rather than edited in place, and
                    // the grid is re-bound to it.
                    dimList = model;
                    dbm = boxModel;
                    gvData.RefreshData();
                    gcData.DataSource = dimList;
                    deleteType.Visible = false;
                    // Unlike the single-row delete, this clears SIGN on every command item whose
                    // product and line match a removed row, whether it was marked or not.
                    foreach (DeliveryItemDtlModel item in removeItem)
                    {
                        foreach (DeliveryCommandItemDtlModel cm in commandItems)
                        {
                            if (item.PRODUCT_ID == cm.PRODUCT_ID && item.LINE_NO == cm.LINE_NO)
                            {
                                cm.SIGN = false;
                            }
                        }
                    }
                    // As in the single delete, the file is rewritten only when rows remain and is
                    // left empty otherwise.
                    if (gvData.RowCount > 0)
                    {
                        deleteTemp();
                        saveProduct();
                    }
                    else
                    {
                        deleteTemp();
                    }

                    deliveryData();
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }
                }
                // btnClick runs whether the confirmation was accepted or cancelled. deleteType is
                // hidden only on the accepted path.
                btnClick();
            }
            catch (Exception ex)
            {
                btnClick();
                SingleReturn.Enabled = true;
                MessageUtil.ShowMessageBox("删除最近一次整框重量失败，请稍后再试！", "提示信息", 5);
                logger.Debug("删除最近一次整框重量异常：" + ex.Message);
            }
        }
        /// <summary>
        /// Resets the whole sorting session after one confirmation. It empties the sorted rows and
        /// box data, zeroes the scale in weighing mode, resets tWeight and data.txt, and unmarks
        /// all command items. It also restores the tare controls and prompts and then announces the
        /// store again. The panel is hidden and btnClick runs on every path, including failure.
        /// </summary>
        private void NotSingleReturn_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要全部删除么?", "提示信息", MessageBoxButton.OKCancel, 0))
                {
                    if (dimList != null)
                    {
                        // dimList is emptied in place, so any other holder of this list instance
                        // also sees it empty.
                        dimList.Clear();
                    }
                    gcData.DataSource = null;
                    clearData();
                    dmodel = null;
                    dbm = null;
                    // The scale is zeroed only in weighing mode: SG scales through send_zero,
                    // others through sHelper.ClearScale.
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
                    tWeight = 0;
                    deleteTemp();
                    dcModel = null;
                    // A null commandItems, as when no order was loaded, throws here, and the catch
                    // reports the failure.
                    foreach (DeliveryCommandItemDtlModel dm in commandItems)
                    {
                        dm.SIGN = false;
                    }
                    // If fixed tare was switched on, the button caption, the tare label and its
                    // color are put back to their defaults, so the next store starts without a
                    // fixed tare.
                    if (!btnFixedTare.Text.Equals("固定去皮"))
                    {
                        btnFixedTare.Text = "固定去皮";
                        lblTare.Text = "皮重";
                        lblTare.ForeColor = Color.Black;
                        label3.Text = "皮量(KG):";
                        label3.ForeColor = SystemColors.HotTrack;
                    }
                    panelProduct.Visible = false;
                    lblBoxDeviationMessage.Text = "";
                    lblChangeBoxMessage.Text = "";
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ChangeBoxPrompt("", "");
                        // The customer screen is re-bound to the now-empty dimList after its box
                        // prompts are cleared.
                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    }
                    deliveryData();
                    if (sdcModel != null)
                    {
                        // STORE_NAME here comes from the storeNames key read in queryOrderData.
                        MessageUtil.ShowMessageBox("开始配送[" + sdcModel.STORE_NAME + "]门店.", "提示信息", 3);
                    }
                }
                deleteType.Visible = false;
                btnClick();
            }
            catch (Exception ex)
            {
                NotSingleReturn.Enabled = true;
                MessageUtil.ShowMessageBox("删除全部数据失败，请稍后再试！", "提示信息", 5);
                logger.Debug("删除全部数据异常：" + ex.Message);
                deleteType.Visible = false;
                btnClick();
            }
        }
    }
}
