/*
 * Handles whole-box weighing for the manual delivery form, saving and restoring the delivery in
 * progress, and the paging and coloring of the detail grid. A weigh click takes the gross weight
 * from a label (SG scale type) or from the IND880 client. It checks that weight against the open
 * items plus tare, using a tolerance cached in BoxWeight.box_deviation, then stamps open items
 * with the next box number and appends a DeliveryBoxModel to dbm. After each box,
 * saveDeliveryCommandItem writes the form state as JSON into DELIVERY_COMMAND_TEMP under category
 * "SD"; ObtainTemporaryTable reads back the newest such row and deleteTemp clears them. saveFile
 * and readFile keep a similar snapshot in a file. Grid focus changes recompute the page numbers
 * used by the page buttons and mirror the focused row to the customer screen.
 */
using ManualDistribute.BLL;
using MES.WMS.Common;
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Database;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.Model.UserModel;
using PosCommons.Model.Temp;
using PosCommons.Moudule;
using PosCommons.Properties;
using PosCommons.UI;
using PrintTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IND880.Advance;
using IND880.Advance.APIClient;

namespace ManualDistribute
{
    public partial class ManualDelivery : BaseForm
    {
        #region 窗体事件

        /// <summary>
        /// 配货出库
        /// </summary>
        /// <param name="e"></param>
        private void btnWeight_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when the grid is empty.
                if (gvData.RowCount > 0)
                {
                    // Open items are those whose BOX_ID is null or 0; without any, there is
                    // nothing to put in a new box.
                    int weightSum = dimList.Count(p => p.BOX_ID.GetValueOrDefault() == 0);
                    if (weightSum<=0)
                    {
                        MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息");
                        return;
                    }

                    #region SG

                    // A scaleType of "SG" reads the weight from lblProductWeight; any other value
                    // reads it from the IND880 client through sHelper. Both branches then run the
                    // same box steps.
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        #region SG声音归零

                        int Success = send_zero();

                        #endregion

                        #region 从集合中获取最大筐号

                        if (dbm == null)
                        {
                            dbm = new List<DeliveryBoxModel>();
                        }

                        // The next box number is the BOX_ID of the last box in dbm plus 1, or 1
                        // when dbm is empty. Example: boxes 1, 2, 3 give 4. It uses the last
                        // entry, not the largest, so the order of dbm matters.
                        Int32 BOX_IDs = 0;
                        if (dbm == null || !(dbm.Count > 0))
                        {
                            BOX_IDs = 1;
                        }
                        else
                        {
                            BOX_IDs = Convert.ToInt32((dbm[dbm.Count - 1].BOX_ID.GetValueOrDefault())) + 1;
                        }

                        #endregion

                        #region 获取皮重

                        // The tolerance is fetched from the BOX_DEVIATION setting and cached in
                        // BoxWeight.box_deviation. A stored value of 0 leaves the cache at 0, so
                        // it is fetched again on the next click.
                        if (BoxWeight.box_deviation == 0.0M)
                        {
                            TareWeightModel tareWeightModel = null;

                            PosCommons.Model.ReturnBaseModel returnModel = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "BOX_DEVIATION", ref tareWeightModel);

                            // A failed lookup, or a missing or negative value, returns before any
                            // item or box is changed.
                            if (!returnModel.flag.Equals("S"))
                            {
                                MessageUtil.ShowMessageBox(returnModel.msg, "提示信息");
                                return;
                            }

                            if (tareWeightModel == null || tareWeightModel.WEIGHT == null || tareWeightModel.WEIGHT < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                return;
                            }

                            BoxWeight.box_deviation = tareWeightModel.WEIGHT.GetValueOrDefault();
                        }

                        // Clears the previous box's warning before the new check.
                        lblBoxDeviationMessage.Text = "";

                        #endregion

                        #region 将称重的数据赋给筐实体 存入集合

                        DeliveryBoxModel oldBoxModel = new DeliveryBoxModel();
                        oldBoxModel.BOX_ID = BOX_IDs;
                        // Convert.ToDecimal throws on label text that is not a number; the outer
                        // catch then shows the error and no box is recorded.
                        oldBoxModel.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);

                        Decimal Weight_This = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());

                        oldBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                        oldBoxModel.PRODUCT_STORE_ID = PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID;
                        oldBoxModel.BOX_WEIGHT = tWeight;

                        // Deviation is gross weight minus open item weight minus tare (tWeight).
                        // Example: gross 12.40, items 10.00 and tare 2.00 give 0.40. With a
                        // tolerance of 0.30 the warning is shown.
                        Decimal boxDeviation = (oldBoxModel.WEIGHT.GetValueOrDefault()) - Weight_This - oldBoxModel.BOX_WEIGHT.GetValueOrDefault();
                        //称重总质量,本次称重质量,皮重,质量误差
                        if (cbCarryBox.Checked)
                        {
                            // The check runs only when carry-box is checked and the last open item
                            // is in WT_kg; otherwise any deviation passes silently. Even above
                            // tolerance, the box is still recorded below.
                            DeliveryItemDtlModel openData = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                            if (openData != null && !string.IsNullOrEmpty(openData.PRIMARY_UNIT) && openData.PRIMARY_UNIT.Equals("WT_kg"))
                            {
                                //看精度数据
                                if (Math.Abs(boxDeviation) > BoxWeight.box_deviation)
                                {
                                    // The same text goes to the form label and to the customer
                                    // screen chosen by subScreen.
                                    lblBoxDeviationMessage.Text = "第" + BOX_IDs + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + Math.Abs(boxDeviation) + "公斤]";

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
                        }
                        // Items without a BOX_ID receive the new box number; the refresh lets
                        // gvData_CustomDrawCell paint them green.
                        foreach (DeliveryItemDtlModel item in dimList)
                        {
                            if (!item.BOX_ID.HasValue)
                            {
                                item.BOX_ID = BOX_IDs;
                                gcData.RefreshDataSource();
                            }
                        }

                        // Appending the box makes its BOX_ID the base for the next number.
                        dbm.Add(oldBoxModel);

                        // Tare is reset, so the next box counts none until tWeight is set again.
                        tWeight = 0;

                        // Persists the updated items and boxes to DELIVERY_COMMAND_TEMP before the
                        // customer screen is refreshed.
                        saveDeliveryCommandItem();

                        // A subScreen of "1" selects customerScreen and any other value selects
                        // subCustomerScreen. The prompt is reset and the list is rebound with the
                        // focused row.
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

                        #endregion
                    }
                    #endregion
                    else
                    {
                        // This branch acts only on a stable weight; an unstable reading makes the
                        // click do nothing and shows no message.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable)
                        {
                            sHelper.ClearScale();

                            #region 从集合中获取最大筐号

                            if (dbm == null)
                            {
                                dbm = new List<DeliveryBoxModel>();
                            }

                            Int32 BOX_IDs = 0;
                            if (dbm == null || !(dbm.Count > 0))
                            {
                                BOX_IDs = 1;
                            }
                            else
                            {
                                BOX_IDs = Convert.ToInt32((dbm[dbm.Count - 1].BOX_ID.GetValueOrDefault())) + 1;
                            }

                            #endregion

                            #region 获取皮重

                            if (BoxWeight.box_deviation == 0.0M)
                            {
                                TareWeightModel tareWeightModel = null;

                                PosCommons.Model.ReturnBaseModel returnModel = DbBLL.TareWeightData(UserLoginModel.PRODUCT_STORE_ID, "BOX_DEVIATION", ref tareWeightModel);

                                if (!returnModel.flag.Equals("S"))
                                {
                                    MessageUtil.ShowMessageBox(returnModel.msg, "提示信息");
                                    return;
                                }


                                if (tareWeightModel == null || tareWeightModel.WEIGHT == null || tareWeightModel.WEIGHT < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息");
                                    return;
                                }

                                BoxWeight.box_deviation = tareWeightModel.WEIGHT.GetValueOrDefault();

                            }

                            lblBoxDeviationMessage.Text = "";



                            #endregion

                            #region 将称重的数据赋给筐实体 存入集合

                            DeliveryBoxModel oldBoxModel = new DeliveryBoxModel();
                            oldBoxModel.BOX_ID = BOX_IDs;
                            // Gross weight comes from the terminal's current scale, cast to
                            // decimal.
                            oldBoxModel.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;

                            // From here the steps match the SG branch: the same deviation formula,
                            // the same WT_kg tolerance check, and the same box assignment and
                            // save.
                            Decimal Weight_This = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT.GetValueOrDefault());

                            oldBoxModel.CARRY_BOX = cbCarryBox.Checked ? "Y" : "N";
                            oldBoxModel.PRODUCT_STORE_ID = PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID;
                            oldBoxModel.BOX_WEIGHT = tWeight;

                            Decimal boxDeviation = (oldBoxModel.WEIGHT.GetValueOrDefault()) - Weight_This - oldBoxModel.BOX_WEIGHT.GetValueOrDefault();
                            //称重总质量,本次称重质量,皮重,质量误差
                            if (cbCarryBox.Checked)
                            {
                                DeliveryItemDtlModel openData = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).LastOrDefault();
                                if (openData != null && !string.IsNullOrEmpty(openData.PRIMARY_UNIT) && openData.PRIMARY_UNIT.Equals("WT_kg"))
                                {
                                    //看精度数据
                                    if (Math.Abs(boxDeviation) > BoxWeight.box_deviation)
                                    {
                                        lblBoxDeviationMessage.Text = "第" + BOX_IDs + "筐商品整筐称重误差超出允许范围!\r\n[误差:" + Math.Abs(boxDeviation) + "公斤]";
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
                            }
                            foreach (DeliveryItemDtlModel item in dimList)
                            {
                                if (!item.BOX_ID.HasValue)
                                {
                                    item.BOX_ID = BOX_IDs;
                                    gcData.RefreshDataSource();
                                }
                            }

                            dbm.Add(oldBoxModel);

                            tWeight = 0;

                            saveDeliveryCommandItem();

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

                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown; changes already made to dimList or dbm stay
                // in place.
                logger.Error(" ex:" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }


        #endregion

        #region 保存读取操作文件
        /// <summary>
        /// 保存Json文件
        /// </summary>
        private void saveFile()
        {
            try
            {
                // The snapshot file is named ManualDelivery, with no extension, directly under the
                // application base directory; readFile and deleteFile use the same path.
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "ManualDelivery";

                if (dmodel == null)
                {
                    dmodel = new ManualDeliveryModel();
                }

                // Header and command items are overwritten only when set, so an earlier value in
                // dmodel survives a null field.
                if (deliveryCommandHeaderModel != null)
                {
                    dmodel.commandHeader = deliveryCommandHeaderModel;
                }
                if (deliveryCommandItemModel != null)
                {
                    dmodel.commandItems = deliveryCommandItemModel;
                }

                dmodel.items = dimList;
                dmodel.store = psm;
                dmodel.facility = fm;
                dmodel.box = dbm;
                dmodel.IS_CARRY_BOX = cbCarryBox.Checked;
                dmodel.tareWeight = tWeight;
                // label30.Text must parse as a date; otherwise the catch shows the error and
                // nothing is written.
                dmodel.posting_date=Convert.ToDateTime(label30.Text);
                dmodel.ps_mode=label7.Text;
                bool result = DevMethod.SaveFile(filePath, dmodel);
            }
            catch (Exception ex)
            {
                logger.Error("saveFile error " + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        /// <summary>
        /// 读取Json文件
        /// </summary>
        private void readFile()
        {
            try
            {
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "ManualDelivery";

                //不为空 操作记录直接赋值
                if (File.Exists(filePath))
                {
                    // This local dmodel hides the field of the same name, so a restore leaves the
                    // form's dmodel unchanged.
                    ManualDeliveryModel dmodel = null;
                    Boolean result = DevMethod.ReadFile(filePath,ref dmodel);
                    if (dmodel != null)
                    {
                        fm = dmodel.facility;
                        psm = dmodel.store;
                        dbm = dmodel.box; 
                        if (fm != null)
                        {
                            lblFacilityName.Text = fm.FACILITY_NAME;
                        }
                        if (psm != null)
                        {
                            lblStoreName.Text = psm.STORE_NAME;
                        }

                        deliveryCommandHeaderModel=dmodel.commandHeader;
                        deliveryCommandItemModel=dmodel.commandItems;
                        dimList=dmodel.items;
                        tWeight=dmodel.tareWeight.GetValueOrDefault(); 
                        gcData.DataSource = dmodel.items;
                        // The saved flag goes to IS_CARRY_BOX, not to cbCarryBox.
                        IS_CARRY_BOX = dmodel.IS_CARRY_BOX;
                        // The posting date is reformatted with the current culture's default
                        // date-time format.
                        label30.Text = Convert.ToDateTime(dmodel.posting_date).ToString();
                        label7.Text = dmodel.ps_mode;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors propagate to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 删除文本文件
        /// </summary>
        private void deleteFile()
        {
            try
            {
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "ManualDelivery";

                //不为空 操作记录直接赋值
                if (File.Exists(filePath))
                {
                    // A missing file is skipped; delete errors are shown, not thrown.
                    Boolean flag = DevMethod.DeleteFile(filePath);
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }
        #endregion

        #region 保存明细
        /// <summary>
        /// Every call inserts a new row with category "SD" holding the whole dmodel as JSON. Older
        /// rows remain, and ObtainTemporaryTable reads the one with the highest TEMP_ID.
        /// </summary>
        public void saveDeliveryCommandItem()
        {
            try
            {
                string filePath = "SD";

                if (dmodel == null)
                {
                    dmodel = new ManualDeliveryModel();
                }

                if (deliveryCommandHeaderModel != null)
                {
                    dmodel.commandHeader = deliveryCommandHeaderModel;
                }
                if (deliveryCommandItemModel != null)
                {
                    dmodel.commandItems = deliveryCommandItemModel;
                }

                dmodel.items = dimList;
                dmodel.store = psm;
                dmodel.storeStatusId = storeStatusId;
                dmodel.productStoreTypeId = productStoreTypeId;
                dmodel.brandCode = brandCode;
                dmodel.facility = fm;
                dmodel.box = dbm;
                dmodel.IS_CARRY_BOX = cbCarryBox.Checked;
                dmodel.tareWeight = tWeight;
                dmodel.posting_date = Convert.ToDateTime(label30.Text);
                dmodel.ps_mode = label7.Text;
                // Mode and carrier codes come from the FX_CODE of StoreList's current selections.
                dmodel.ps_code = StoreList.DMode.FX_CODE;
                dmodel.ps_group = StoreList.cbtypeMode.FX_CODE;
                dmodel.carrier_mode = StoreList.cbModeMode.FX_CODE;
                dmodel.carrier_plan = StoreList.cbPlanMode.FX_CODE;
                dmodel.carrier_billing = StoreList.cbChargingMode.FX_CODE;

                // ObtainTemporaryTable looks up keys such as facility, box, tareWeight and ps_code
                // in this JSON, so the serialized names must match those keys.
                string json = JsonConvert.SerializeObject(dmodel);

                string strSql = "INSERT INTO DELIVERY_COMMAND_TEMP(TEMPCATEGORY,TEMPJSON)  VALUES(@TEMPCATEGORY,@TEMPJSON)";
                SqlParameter[] sp = new SqlParameter[2];
                sp[0] = new SqlParameter("@TEMPCATEGORY", filePath);
                sp[1] = new SqlParameter("@TEMPJSON", json);

                DataBase newLocalDbBase = new DataBase();
                Int32 flags =newLocalDbBase.updateData(strSql, sp);
                // If no row is inserted, an error dialog is shown; the in-memory state is kept.
                if (!(flags >0))
                {
                    MessageDialog.showDialog("错误消息", MessageDialog.MessageDialogStyle.Red_OK, "临时表存储失败！");
                    return;
                }                
            }
            catch (Exception ex)
            {
                logger.Error("saveDeliveryCommandItem" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void ObtainTemporaryTable()
        {
            try
            { 
                    // Takes only the newest "SD" row by TEMP_ID.
                    string strSql = "SELECT top 1 *  FROM  DELIVERY_COMMAND_TEMP  where TEMPCATEGORY='SD' order by  TEMP_ID desc;";

                    DataBase newLocalDbBase = new DataBase();
                    DataTable dt = newLocalDbBase.GetDataTable(strSql);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Column index 2 is read as the JSON text, so this depends on the column
                        // order of DELIVERY_COMMAND_TEMP.
                        string tempjson = dt.Rows[0][2].ToString();

                        // Each key is parsed into its own model type; gcData is bound only after
                        // dimList has been replaced.
                        JObject jo = (JObject)JsonConvert.DeserializeObject(tempjson); 
                        string jsonTXT = jo["facility"].ToString();
                        fm = JsonConvert.DeserializeObject<MovementTypeModel>(jsonTXT);

                        jsonTXT = jo["store"].ToString();
                        psm = JsonConvert.DeserializeObject< PosCommons.Model.ProductStore.ProductStoreModel>(jsonTXT);

                        jsonTXT = jo["box"].ToString();
                        dbm = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(jsonTXT);

                        jsonTXT = jo["commandHeader"].ToString();
                        deliveryCommandHeaderModel = JsonConvert.DeserializeObject<DeliveryCommandHeaderDtlModel>(jsonTXT);

                        jsonTXT = jo["commandItems"].ToString();
                        deliveryCommandItemModel = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(jsonTXT);

                        jsonTXT = jo["items"].ToString();
                        dimList = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(jsonTXT);

                        jsonTXT = jo["tareWeight"].ToString();
                        // Empty tareWeight text maps to 0.
                        tWeight = string.IsNullOrEmpty(jsonTXT) ? 0 : Convert.ToDecimal(jsonTXT);

                        gcData.DataSource = dimList;

                        // The restored flag goes to IS_CARRY_BOX, not to the checkbox.
                        jsonTXT = jo["IS_CARRY_BOX"].ToString();
                        IS_CARRY_BOX = Convert.ToBoolean(jsonTXT);

                        jsonTXT = jo["posting_date"].ToString();
                        label30.Text = Convert.ToDateTime(jsonTXT).ToString();

                        jsonTXT = jo["ps_mode"].ToString();
                        label7.Text = jsonTXT;

                        // The mode, carrier and store codes are written into the existing dmodel
                        // field rather than into new fields.
                        jsonTXT = jo["ps_code"].ToString();
                        dmodel.ps_code = jsonTXT;

                        jsonTXT = jo["ps_group"].ToString();
                        dmodel.ps_group = jsonTXT;

                        jsonTXT = jo["carrier_mode"].ToString();
                        dmodel.carrier_mode = jsonTXT;

                        jsonTXT = jo["carrier_plan"].ToString();
                        dmodel.carrier_plan = jsonTXT;

                        jsonTXT = jo["carrier_billing"].ToString();
                        dmodel.carrier_billing = jsonTXT;

                        jsonTXT = jo["storeStatusId"].ToString();
                        dmodel.storeStatusId = jsonTXT;

                        jsonTXT = jo["productStoreTypeId"].ToString();
                        dmodel.productStoreTypeId = jsonTXT;

                        jsonTXT = jo["brandCode"].ToString();
                        dmodel.brandCode = jsonTXT;
                        if (fm != null)
                        {
                            lblFacilityName.Text = fm.FACILITY_NAME;
                        }
                        if (psm != null)
                        {
                            // The store label shows the name followed by type, status and brand in
                            // parentheses.
                            lblStoreName.Text = psm.STORE_NAME+"("+dmodel.productStoreTypeId+","+dmodel.storeStatusId+","+dmodel.brandCode+")";
                        }
                    }
            }
            catch (Exception ex)
            {
                // Errors propagate to the caller.
                throw ex;
            }
        }

        //删除本地临时表
        private void deleteTemp()
        {
            try
            {
                StringBuilder str11 = new StringBuilder();
                // Removes every "SD" snapshot row, not only the newest.
                str11.Append(" DELETE FROM DELIVERY_COMMAND_TEMP WHERE TEMPCATEGORY ='SD' ");

                DataBase newLocalDbBase = new DataBase();

                SqlConnection conn = newLocalDbBase.GetSqlConnection();

                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    // 删除配货单临时表
                    int j1 = newLocalDbBase.updateData(str11.ToString(), null, conn, trans);

                    // Commit and Close run only when at least one row was deleted; with none, the
                    // transaction is disposed without a commit.
                    if (j1 > 0)
                    {
                        trans.Commit();
                        newLocalDbBase.Close();
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region

        //更改配货单的行项目状态  明细列表
        private void updateitem(string docId,string str)
        {
            try
            {    
                // 写SQL 语句
                StringBuilder str11 = new StringBuilder();

                // str is placed into the IN list as SQL text, so the caller passes ready values,
                // such as 'P1','P2'. Matched rows get MEMO '1', PS_STATUS '2' and IS_SYNC '0'.
                str11.Append("UPDATE DELIVERY_COMMAND_ITEM SET  MEMO='1',PS_STATUS='2',IS_SYNC='0' WHERE DOC_ID=@DOC_ID and PRODUCT_ID in (" + str + ")");
                SqlParameter[] sp = new SqlParameter[1];
                sp[0] =  new SqlParameter("@DOC_ID", docId);

                DataBase newLocalDbBase = new DataBase();

                newLocalDbBase.updateData(str11.ToString(),sp);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// 高亮显示筐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvData_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                // A missing BOX_ID counts as 0. Rows already in a box (BOX_ID above 0) get a green
                // background; open rows keep the default.
                Int32 weightSum = gvData.GetRowCellValue(e.RowHandle, "BOX_ID") == null ? 0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
                if (weightSum > 0)
                {
                    e.Appearance.BackColor = Color.PaleGreen;
                }
            }
        }

        /// <summary>
        /// 获取列表当前数据并刷新画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Total pages is RowCount divided by pageS, rounded up. Example: 12 rows with pageS 5
            // give 3.
            pageT = gvData.RowCount / pageS;
            if (gvData.RowCount % pageS > 0)
            {
                pageT++;
            }
            // The current page is the 1-based row number divided by pageS, rounded up, and never
            // below 1. Example: focused handle 7 is row 8, so page 2.
            currentP = (e.FocusedRowHandle + 1) / pageS;
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP++;
            }
            if (currentP == 0)
            {
                currentP = 1;
            }

            // Up is disabled on the first row and Down on the last; with a single row both are
            // off.
            if (e.FocusedRowHandle == 0)
            {
                btnDeliveryPUp.Enabled = false;
            }
            else
            {
                btnDeliveryPUp.Enabled = true;
            }
            if (e.FocusedRowHandle == gvData.RowCount - 1)
            {
                btnDeliveryPDown.Enabled = false;
            }
            else
            {
                btnDeliveryPDown.Enabled = true;
            }

            // The focused row is mirrored to the customer screen chosen by subScreen.
            if (subScreen == "1")
            {
                if (customerScreen != null)
                    customerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);
            }
            else
            {
                if (subCustomerScreen != null)
                    subCustomerScreen.DeliveryBindData(dimList, e.FocusedRowHandle);
            }
        }

        /// <summary>
        /// 向上翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeliveryPUp_Click(object sender, EventArgs e)
        {
            // True when currentP is above 1. On a page's first row temp is 1, so focus jumps to
            // the previous page's start; otherwise it jumps to the current page's start. Example
            // with pageS 5: focus 7 (page 2) goes to 5, and a second press goes to 0.
            if (currentP * pageS - pageS > 0)
            {
                int temp = 0;
                if (gvData.FocusedRowHandle % pageS == 0)
                {
                    temp = 1;
                }

                gvData.FocusedRowHandle = (currentP - 1 - temp) * pageS;
            }
            else
            {
                gvData.FocusedRowHandle = 0;
            }
        }

        /// <summary>
        /// 向下翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            // currentP times pageS is the first row of the next page. Example with 12 rows and
            // pageS 5: focus 7 goes to 10. From 10 (page 3) the target 15 is past the end, so
            // focus goes to the last row, 11.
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
        /// Finds the FX_NAME for the header's PS_MODE in ZDEV_PARAM_CONTENT group '1001', also
        /// matched on DOC_ID, and returns an empty string when no row matches.
        /// deliveryCommandHeaderModel must already be set.
        /// </summary>
        private string getFxName()
        {
            DataBase newLocalDbBase = new DataBase();
            DeliveryHeaderModel _dhm = new DeliveryHeaderModel();
            // Single quotes are doubled because the values are formatted into the SQL text; a null
            // becomes an empty literal in the query.
            string psMode = deliveryCommandHeaderModel.PS_MODE == null ? null : deliveryCommandHeaderModel.PS_MODE.Replace("'", "''");
            string docIdValue = deliveryCommandHeaderModel.DOC_ID == null ? null : deliveryCommandHeaderModel.DOC_ID.Replace("'", "''");
            string sql = string.Format(@" select  *  from  DELIVERY_COMMAND_HEADER  DCH  left  join ZDEV_PARAM_CONTENT ZPC on dch.PS_MODE=zpc.FX_CODE where ZPC.FL_CODE='1001' and DCH.PS_MODE='{0}' and  DCH.DOC_ID='{1}'", psMode, docIdValue);
            DataSet dt = newLocalDbBase.GetDataSet(sql);
            if (dt != null && dt.Tables[0].Rows.Count > 0)
            {
                 return dt.Tables[0].Rows[0]["FX_NAME"].ToString();
            }
            return string.Empty;
        }
    }
}
