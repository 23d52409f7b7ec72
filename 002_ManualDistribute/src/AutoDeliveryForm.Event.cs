/*
 * Handles whole-basket weighing during automatic delivery and saves or restores the delivery
 * session. btnWeight_Click closes every detail row that has no basket yet into a new basket
 * numbered one past the last. It checks the gross reading against the item weights plus the tare,
 * then calls saveDeliveryCommandItem to store the session as JSON in DELIVERY_COMMAND_TEMP.
 * ObtainTemporaryTable reloads the newest stored copy, and readFile reloads the local file written
 * by saveFile; both rebind the grids and call deliveryData. The fields dimList, dbm, commandItems,
 * dcModel, sdcmList and tWeight carry this state. SendProductList and SendNext pass the pick list
 * and the next product to the light keyboard through SPMES_PTL.
 */
using MES.WMS.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons;
using PosCommons.CommonMethod;
using PosCommons.Database;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ManualDistribute;
using ManualDistribute.BLL;
using SPMES_PTL_API = MES.WMS.Common.SPMES_PTL_API;
using SPMES_PTL = MES.WMS.Common.SPMES_PTL_API.SPMES_PTL;

namespace ManualDistribute
{
    /// <summary>
    /// 自动配送单品界面.
    /// </summary>
    public partial class AutoDeliveryForm : BaseForm
    {
        /// <summary>
        /// 整筐称重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWeight_Click(object sender, EventArgs e)
        {
            // Both branches follow the same steps. The "SG" branch reads the gross weight from
            // lblProductWeight after send_zero. The other branch reads the scale client directly
            // and goes on only when its reading is stable.
            try
            {
                if (AttratiItem.scaleType == "SG")
                {
                    if (gvData.RowCount > 0)
                    {
                        // GetValueOrDefault turns a null BOX_ID into 0, so rows with a null or 0
                        // box number both count as not yet boxed. If none are left, weighing is
                        // refused.
                        int boxCount = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Count();
                        if (boxCount > 0)
                        {
                            // The basket list is created only once there is at least one unboxed
                            // row to put in it.
                            if (dbm == null)
                            {
                                dbm = new List<DeliveryBoxModel>();
                            }
                        }
                        else
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }
                        //去皮
                        send_zero();
                        // The new basket number is one more than the BOX_ID of the last basket in
                        // dbm, or 1 when dbm is empty. For example, baskets 1 and 2 already
                        // recorded give pMax 3. This assumes baskets are appended in rising order.
                        int pMax = 0;
                        if (dbm == null || dbm.Count <= 0)
                        {
                            pMax = 1;
                        }
                        else
                        {
                            pMax = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID.GetValueOrDefault()) + 1;
                        }
                        // The allowed basket deviation is cached in BoxWeight.box_deviation and
                        // loaded from the store's "BOX_DEVIATION" tare setting only while the
                        // cached value is zero. A stored value of zero is therefore fetched again
                        // on every weighing.
                        if (BoxWeight.box_deviation == decimal.Zero)
                        {
                            TareWeightModel tareData = null;
                            //获取箱子公差
                            ReturnBaseModel sd = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "BOX_DEVIATION", ref tareData);
                            // A failed lookup, a missing weight or a negative weight stops the
                            // weighing before any basket or row is changed.
                            if (!sd.flag.Equals("S"))
                            {
                                MessageUtil.ShowMessageBox(sd.msg, "提示信息");
                                return;
                            }
                            if (tareData == null || tareData.WEIGHT == null || (tareData.WEIGHT ?? 0) < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }
                            BoxWeight.box_deviation = tareData.WEIGHT ?? 0;
                        }
                        // Clears the previous basket's warning so that only a deviation from this
                        // weighing is shown.
                        lblBoxDeviationMessage.Text = "";
                        DeliveryBoxModel DeliveryBoxModel = new DeliveryBoxModel();
                        DeliveryBoxModel.BOX_ID = pMax;
                        DeliveryBoxModel.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);
                        // Sums the recorded weights of the unboxed rows; a row with no weight
                        // counts as 0.
                        decimal sum = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT ?? 0);
                        // tWeight is the tare held for the basket now being closed. It is cleared
                        // to 0 once the basket is recorded.
                        DeliveryBoxModel.BOX_WEIGHT = tWeight;
                        DeliveryBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                        DeliveryBoxModel.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;

                        // The deviation is gross minus items minus tare. For example, a gross of
                        // 12.5, items of 11.8 and a tare of 0.5 give 0.2. With a tolerance of 0.3
                        // no warning appears; with 0.1 the label reports basket 3 as out of range
                        // by 0.2 kg.
                        var deviation = (DeliveryBoxModel.WEIGHT ?? 0) - sum - (DeliveryBoxModel.BOX_WEIGHT ?? 0);

                        // The check runs only when the last unboxed row's primary unit is "WT_kg".
                        // For other units the basket is still recorded without any deviation
                        // check.
                        DeliveryItemDtlModel item = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                        if (item != null && !string.IsNullOrEmpty(item.PRIMARY_UNIT) && item.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            // Math.Abs flags readings that are too heavy or too light by more than
                            // the tolerance.
                            if (Math.Abs(deviation) > BoxWeight.box_deviation)
                            {
                                lblBoxDeviationMessage.Text = "第" + pMax.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + deviation.ToString() + "公斤]";
                                
                                // subScreen "1" chooses customerScreen; any other value chooses
                                // subCustomerScreen. The same pattern is used for each
                                // customer-screen update below.
                                if (subScreen == "1")
                                {
                                    if (customerScreen != null)
                                    {
                                        customerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                    }
                                }
                                else
                                {
                                    if (subCustomerScreen != null)
                                    {
                                        subCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                    }
                                }
                            }
                        }

                        // Stamps pMax on each row whose BOX_ID is null, closing those rows into
                        // this basket. The grid is refreshed after each change so the new box
                        // numbers show.
                        foreach (DeliveryItemDtlModel dtl in dimList)
                        {
                            if (!dtl.BOX_ID.HasValue)
                            {
                                dtl.BOX_ID = pMax;
                                gcData.RefreshDataSource();
                            }
                        }
                        // The rows get their box number and the basket is appended before
                        // saveDeliveryCommandItem runs, so the saved copy includes the closed
                        // basket. tWeight is zeroed first, so the saved copy holds no tare for the
                        // next basket.
                        dbm.Add(DeliveryBoxModel);
                        tWeight = 0;
                        saveDeliveryCommandItem();
                        // Calls the clear-tare button handler directly with null arguments, as if
                        // the button had been pressed.
                        btnClearTare_Click(null, null);
                        panelProduct.Visible = false;
                        lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.ChangeBoxPrompt("", "请换筐");
                                customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            }
                        }
                        // When no command item still has SIGN false, every planned item has been
                        // handled. The start button then shows its start text and green colour
                        // again, and the product panels are hidden on both screens.
                        if (commandItems != null && commandItems.Count > 0)
                        {
                            int iCloseCount = commandItems.Count(p => p.SIGN == false);
                            if (iCloseCount <= 0)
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
                        }
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                        return;
                    }
                }
                else
                {
                    if (gvData.RowCount > 0)
                    {
                        int boxCount = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Count();
                        if (boxCount > 0)
                        {
                            if (dbm == null)
                            {
                                dbm = new List<DeliveryBoxModel>();
                            }
                        }
                        else
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }
                        int pMax = 0;
                        if (dbm == null || dbm.Count <= 0)
                        {
                            pMax = 1;
                        }
                        else
                        {
                            pMax = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID.GetValueOrDefault()) + 1;
                        }
                        // Goes on only when the scale reports a stable weight. An unstable reading
                        // falls through to the same no-data message as an empty grid.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)//锁定状态下去皮
                        {
                            //去皮
                            sHelper.ClearScale();

                            if (BoxWeight.box_deviation == decimal.Zero)
                            {
                                TareWeightModel tareData = null;                          
                                //获取箱子公差
                                ReturnBaseModel sd = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "BOX_DEVIATION", ref tareData);
                                // The same tolerance loading as the "SG" branch: on any failure it
                                // returns before the basket is built.
                                if (!sd.flag.Equals("S"))
                                {
                                    MessageUtil.ShowMessageBox(sd.msg, "提示信息");
                                    return;
                                }
                                if (tareData == null || tareData.WEIGHT == null || (tareData.WEIGHT ?? 0) < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                    return;
                                }
                                BoxWeight.box_deviation = tareData.WEIGHT ?? 0;
                            }
                            lblBoxDeviationMessage.Text = "";
                            DeliveryBoxModel DeliveryBoxModel = new DeliveryBoxModel();
                            DeliveryBoxModel.BOX_ID = pMax;
                            // Takes the gross weight from the current scale and casts it to
                            // decimal for the basket record.
                            DeliveryBoxModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;
                            decimal sum = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT ?? 0);
                            DeliveryBoxModel.BOX_WEIGHT = tWeight;
                            DeliveryBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                            DeliveryBoxModel.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;

                            var deviation = (DeliveryBoxModel.WEIGHT ?? 0) - sum - (DeliveryBoxModel.BOX_WEIGHT ?? 0);
                            DeliveryItemDtlModel item = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                            // Writes every input of the deviation calculation to the debug log:
                            // document, basket, gross weight, items, tare, tolerance, unit and the
                            // on-screen weight labels. The text "单位：WT_kg" is fixed and not read
                            // from the item.
                            logger.Debug("整框称重按钮获取：单号："+item.DOC_ID+ "，筐号：" + DeliveryBoxModel.BOX_ID + "，总重量：" + DeliveryBoxModel.WEIGHT 
                                + "，重量：" + sum + "， 筐重量：" + DeliveryBoxModel.BOX_WEIGHT + "，是否携带筐：" + DeliveryBoxModel.CARRY_BOX + "，门店编号：" + DeliveryBoxModel.PRODUCT_STORE_ID + "，偏差重量：" + deviation
                                + "，固定筐重：" + BoxWeight.box_deviation+ "，主单位：" + item.PRIMARY_UNIT + "，单位：WT_kg" + "，当前重量：" + lblCurrentWeight.Text + "，皮重：" + lblTaraW.Text);
                            // The kilogram-only deviation check is the same as in the "SG" branch,
                            // with the resulting warning also logged.
                            if (item != null && !string.IsNullOrEmpty(item.PRIMARY_UNIT) && item.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                if (Math.Abs(deviation) > BoxWeight.box_deviation)
                                {
                                    lblBoxDeviationMessage.Text = "第" + pMax.ToString() + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + deviation.ToString() + "公斤]";
                                    logger.Debug("整框称重按钮获取：单号：" + item.DOC_ID+"，偏差重量提示：" + lblBoxDeviationMessage.Text);
                                    if (subScreen == "1")
                                    {
                                        if (customerScreen != null)
                                        {
                                            customerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                        }
                                    }
                                    else
                                    {
                                        if (subCustomerScreen != null)
                                        {
                                            subCustomerScreen.ChangeBoxPrompt(lblBoxDeviationMessage.Text, "请换筐");
                                        }
                                    }
                                }
                            }

                            // Closes the unboxed rows into basket pMax, as in the "SG" branch.
                            foreach (DeliveryItemDtlModel dtl in dimList)
                            {
                                if (!dtl.BOX_ID.HasValue)
                                {
                                    dtl.BOX_ID = pMax;
                                    gcData.RefreshDataSource();
                                }
                            }
                            // The basket is recorded, the tare reset and the session saved in the
                            // same order as the "SG" branch, so both weighing paths produce the
                            // same saved state.
                            dbm.Add(DeliveryBoxModel);
                            tWeight = 0;
                            saveDeliveryCommandItem();
                            btnClearTare_Click(null, null);
                            panelProduct.Visible = false;
                            lblChangeBoxMessage.Text = "继续称重请先去皮或固定去皮";
                            if (subScreen == "1")
                            {
                                if (customerScreen != null)
                                {
                                    customerScreen.ChangeBoxPrompt("", "请换筐");
                                    customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            else
                            {
                                if (subCustomerScreen != null)
                                {
                                    subCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                    subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                }
                            }
                            // Resets the start button once no command item is left with SIGN
                            // false.
                            if (commandItems != null && commandItems.Count > 0)
                            {
                                int iCloseCount = commandItems.Count(p => p.SIGN == false);
                                if (iCloseCount <= 0)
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
                            }
                        }
                        else
                        {
                            MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown and logged. Changes made before the failure, such as rows
                // already stamped with a box number, are not undone.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }

        /// <summary>
        /// 保存本地文件
        /// </summary>
        private void saveFile()
        {
            try
            {
                // BaseDirectory is joined directly with "AutoDelivery", giving a file named
                // AutoDelivery in the application folder. readFile builds the same path, so the
                // two must stay in step.
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "AutoDelivery";
                if (dmodel == null)
                {
                    dmodel = new AotuDeliveryModel();
                }
                // Collects the shared session fields into dmodel, the same set
                // saveDeliveryCommandItem stores. readFile then assigns them back field by field.
                dmodel.items = dimList;
                dmodel.currentDeliveryItem = dcModel;
                dmodel.deliveryCommItems = commandItems;
                dmodel.box = dbm;
                dmodel.tareWeight = tWeight;
                dmodel.storeCommList = sdcmList;
                bool reslut = DevMethod.SaveFile<AotuDeliveryModel>(filePath, dmodel);
            }
            catch (Exception ex)
            {
                // The error is written to the text log as well as shown and logged, so a failed
                // save is recorded even if the message is dismissed.
                LogHelpler.WriteLog("saveFile"+ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }
        }
        /// <summary>
        /// Marks the listed products of one document with MEMO '1', PS_STATUS '2' and IS_SYNC '0'.
        /// str is a comma-separated product list whose entries may be wrapped in single quotes.
        /// </summary>
        private void updateitem(string docId, string str)
        {
            try
            {
                List<string> productParams = new List<string>();
                List<SqlParameter> pram = new List<SqlParameter>();
                pram.Add(new SqlParameter("@DOC_ID", docId));
                // A null list is treated as empty. Each entry is trimmed of spaces and then of
                // single quotes, and empty entries are skipped. For example, "'A01', 'B02',,"
                // binds @PRODUCT_ID0 = A01 and @PRODUCT_ID1 = B02.
                string[] productIds = (str ?? "").Split(',');
                for (int i = 0; i < productIds.Length; i++)
                {
                    string productId = productIds[i].Trim().Trim('\'');
                    if (productId.Length == 0)
                    {
                        continue;
                    }
                    // Parameter names use the entry's position in the split array, so they stay
                    // unique even when empty entries leave gaps in the numbering.
                    productParams.Add("@PRODUCT_ID" + i);
                    pram.Add(new SqlParameter("@PRODUCT_ID" + i, productId));
                }
                StringBuilder strSql = new StringBuilder();
                // Only the generated parameter names go into the SQL text; the product values are
                // passed as parameters.
                strSql.Append("UPDATE DELIVERY_COMMAND_ITEM SET  MEMO='1',PS_STATUS='2',IS_SYNC='0' WHERE DOC_ID=@DOC_ID and PRODUCT_ID in (" + string.Join(",", productParams) + ")");
                DataBase DB = new DataBase();
                DB.updateData(strSql.ToString(), pram.ToArray());
            }
            catch (Exception)
            {
                // Rethrows so the caller decides how to handle a failed update.
                throw;
            }

        }
        /// <summary>
        /// 保存配送单据及商品详细信息到临时表
        /// </summary>
        public void saveDeliveryCommandItem()
        {
            try
            {
                // Every call inserts a new "ZD" row rather than updating one. ObtainTemporaryTable
                // takes the row with the highest TEMP_ID, so the latest save is the one restored.
                string tempCategory = "ZD";
                if (dmodel == null)
                {
                    dmodel = new AotuDeliveryModel();
                }
                dmodel.items = dimList;
                dmodel.currentDeliveryItem = dcModel;
                dmodel.deliveryCommItems = commandItems;
                dmodel.box = dbm;
                dmodel.storeCommList = sdcmList;
                dmodel.tareWeight = tWeight;
                // The JSON keys come from the dmodel members set above. ObtainTemporaryTable reads
                // back items, currentDeliveryItem, deliveryCommItems, box, storeCommList and
                // tareWeight under these same names.
                string dimListJsonString = JsonConvert.SerializeObject(dmodel);
                string sql = "INSERT INTO DELIVERY_COMMAND_TEMP(TEMPCATEGORY,TEMPJSON) " +
                 " VALUES(@TEMPCATEGORY,@TEMPJSON)";
                SqlParameter[] pram = {
                                          new SqlParameter("@TEMPCATEGORY", tempCategory),
                                          new SqlParameter("@TEMPJSON", dimListJsonString)
                                      };
                DataBase dataBase = new DataBase();
                int insertnum = dataBase.updateData(sql, pram);
                // If no row was inserted, an error dialog appears but no exception is thrown, and
                // the caller carries on.
                if (insertnum <= 0)
                {
                    MessageDialog.showDialog("错误消息", MessageDialog.MessageDialogStyle.ErrorConfirm, "临时表存储失败！");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and logged here and not passed on, so btnWeight_Click
                // continues after a failed save.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
                createLog(ex);
            }

        }
        /// <summary>
        /// 获取配送单据及商品详细信息,并加载到界面
        /// </summary>
        private void ObtainTemporaryTable()
        {
            try
            {
                // Selects only the newest "ZD" row by TEMP_ID. Older saved copies stay in the
                // table until deleteTemp removes them.
                string sql = "SELECT top 1 *  FROM  DELIVERY_COMMAND_TEMP   where TEMPCATEGORY='ZD'   order by  TEMP_ID desc;";
                DataBase dataBase = new DataBase();
                DataTable dataTable = dataBase.GetDataTable(sql);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Reads the JSON from the third column by position, so this depends on the
                    // column order of DELIVERY_COMMAND_TEMP.
                    string jsonList = dataTable.Rows[0][2].ToString();
                    // The JSON is parsed once into a JObject. Each section is then turned back
                    // into its own typed field.
                    JObject DeliveryComand = (JObject)JsonConvert.DeserializeObject(jsonList);
                    string TempObj = DeliveryComand["currentDeliveryItem"].ToString();
                    dcModel = JsonConvert.DeserializeObject<DeliveryCommandItemDtlModel>(TempObj);
                    TempObj = DeliveryComand["deliveryCommItems"].ToString();
                    commandItems = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(TempObj);
                    TempObj = DeliveryComand["box"].ToString();
                    dbm = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(TempObj);
                    TempObj = DeliveryComand["storeCommList"].ToString();
                    sdcmList = JsonConvert.DeserializeObject<List<StoreDeliveryCommandModel>>(TempObj);
                    // The first store command is used for the store header. Its status, type and
                    // brand are passed to getStoreStatus with fixed codes, giving a label such as
                    // name(type,status,brand).
                    if (sdcmList != null)
                    {
                        sdcModel = sdcmList[0];
                        storeStatusId = getStoreStatus("1041", sdcModel.STORE_STATUS_ID);
                        productStoreTypeId = getStoreStatus("1040", sdcModel.PRODUCT_STORE_TYPE_ID);
                        brandCode = getStoreStatus("1003", sdcModel.BRAND_CODE);
                        lblStoreName.Text = sdcModel.STORE_NAME + "(" + productStoreTypeId + "," + storeStatusId + "," + brandCode + ")";
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.StoreData(sdcModel.STORE_NAME);
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.StoreData(sdcModel.STORE_NAME);
                            }
                        }
                        // A missing posting date leaves the date box empty; otherwise the date is
                        // shown as yyyy-MM-dd.
                        if (!sdcModel.POSTING_DATE.HasValue)
                        {
                            postingDate.Text = "";
                        }
                        else
                        {
                            postingDate.Text = Convert.ToDateTime(sdcModel.POSTING_DATE).ToString("yyyy-MM-dd");
                        }
                    }
                    TempObj = DeliveryComand["items"].ToString();
                    dimList = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(TempObj);
                    TempObj = DeliveryComand["tareWeight"].ToString();
                    // A null tareWeight in the JSON gives an empty string here, which becomes a
                    // tare of 0.
                    tWeight = string.IsNullOrEmpty(TempObj) ? 0 : Convert.ToDecimal(TempObj);
                    gcData.DataSource = dimList;
                    // Focuses the last row so the most recently added item is selected after the
                    // reload.
                    gvData.FocusedRowHandle = gvData.RowCount - 1;

                    gcDataPlan.DataSource = commandItems;
                    // Once the grids are bound, deliveryData runs on the restored state.
                    deliveryData();
                }
            }
            catch (Exception ex)
            {
                createLog(ex);
                // Logs the error and then rethrows, so the caller handles a failed restore.
                throw ex;
            }
        }
        /// <summary>
        /// 删除本地配送临时表
        /// </summary>
        private void deleteTemp()
        {
            try
            {
                StringBuilder sql = new StringBuilder();
                // Removes every "ZD" saved copy, not just the newest.
                sql.Append(" DELETE FROM DELIVERY_COMMAND_TEMP WHERE TEMPCATEGORY ='ZD' ");
                DataBase obj = new DataBase();
                SqlConnection MycnnN = obj.GetSqlConnection();
                try
                {
                    // The delete is committed only if it removed at least one row. Otherwise the
                    // transaction is disposed without a commit.
                    using (SqlTransaction mytranN = MycnnN.BeginTransaction())
                    {
                        int rowCount = obj.updateData(sql.ToString(), null, MycnnN, mytranN);
                        if (rowCount > 0)
                        {
                            mytranN.Commit();
                        }
                    }
                }
                finally
                {
                    // Closes the database object in finally, whether the delete succeeds or
                    // throws.
                    obj.Close();
                }
            }
            catch (Exception ex)
            {
                createLog(ex);
                throw;
            }
        }

        /// <summary>
        /// 读取本地保存配送单及商品详细数据
        /// </summary>
        private void readFile()
        {
            try
            {
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "AutoDelivery";
                // Without the AutoDelivery file nothing is restored and the form keeps its current
                // state.
                if (File.Exists(filePath))
                {
                    AotuDeliveryModel model = null;
                    bool reslut = DevMethod.ReadFile<AotuDeliveryModel>(filePath, ref model);
                    if (model != null)
                    {
                        dcModel = model.currentDeliveryItem;
                        commandItems = model.deliveryCommItems;
                        dbm = model.box;
                        sdcmList = model.storeCommList;
                        // Unlike ObtainTemporaryTable, the label here shows only the store name,
                        // and the customer screens are not told the store.
                        if (sdcmList != null)
                        {
                            sdcModel = sdcmList[0];
                            lblStoreName.Text = sdcModel.STORE_NAME;
                            if (!sdcModel.POSTING_DATE.HasValue)
                            {
                                postingDate.Text = "";
                            }
                            else
                            {
                                postingDate.Text = Convert.ToDateTime(sdcModel.POSTING_DATE).ToString("yyyy-MM-dd");
                            }
                        }
                        dimList = model.items;
                        // A saved file with no tare value restores a tare of 0.
                        tWeight = model.tareWeight ?? 0;
                        gcData.DataSource = model.items;
                        gvData.FocusedRowHandle = gvData.RowCount - 1;

                        gcDataPlan.DataSource = commandItems;

                        LogHelpler.WriteLog("AutoDeliveryForm controllIp" + AttrClass.controllerIp);
                        // When a light controller IP is configured and there are command items,
                        // the pick list is sent on a separate thread, so the SPMES_PTL call runs
                        // outside the form's thread.
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp) && commandItems != null)
                        {
                            Thread thread = new Thread(new ParameterizedThreadStart(SendProductList));
                            thread.Start(commandItems);
                        }
                        deliveryData();
                    }
                }
            }
            catch (Exception ex)
            {
                // The read error goes to the text log and the exception log before being rethrown
                // to the caller.
                LogHelpler.WriteLog("读取文件error" +ex.Message);
                createLog(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Receives the next product id as the thread argument and sends it to the light keyboard
        /// display. An empty id is logged as the last product but still sent.
        /// </summary>
        private void SendNext(Object ParObject)
        {
            string nextProductId = ParObject.ToString();//下一个绿灯键盘的商品
            if (!string.IsNullOrEmpty(nextProductId))
                LogHelpler.WriteLog("AutoDeliveryForm 当前绿灯产品" + nextProductId);
            else
                LogHelpler.WriteLog("AutoDeliveryForm (最后一个)");
            //发送键盘亮灯数字
            SPMES_PTL.SPMES_PTL_ListDspDigit5(nextProductId, ref msg);
            // msg is a form field that the SPMES_PTL call fills by reference; its content is
            // logged after each call.
            LogHelpler.WriteLog("AutoDeliveryForm 接口返回信息" + msg);
        }
        private void SendProductList(Object ParObject)
        {
            // Receives the command item list passed as the thread argument.
            List<DeliveryCommandItemDtlModel> inModel = (List<DeliveryCommandItemDtlModel>)ParObject;
            List<SPMES_PTL_API.DeliveryCommandItemDtlModel> tempList2 = null;
            // Only items with SIGN false are sent. They are serialized and read back as the API's
            // own DeliveryCommandItemDtlModel type, which copies values between the two types by
            // matching JSON property names.
            string s = JsonConvert.SerializeObject(inModel.Where(w => w.SIGN == false).ToList());
            tempList2 = JsonConvert.DeserializeObject<List<SPMES_PTL_API.DeliveryCommandItemDtlModel>>(s);
            // The result of initializing the keyboard list is only logged; a failure is not
            // reported back to the form.
            if (SPMES_PTL.SPMES_PTL_DspDigit5ListInit(tempList2, ref msg))
            {
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递接口返回信息" + msg);
                LogHelpler.WriteLog("AutoDeliveryForm 分拣列表传递成功");
            }
            else
            {
                LogHelpler.WriteLog("AutoDeliveryForm 配送商品传递错误" + msg);
            }
        }
    }
}
