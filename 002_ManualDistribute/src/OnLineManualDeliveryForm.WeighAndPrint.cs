/*
 * Records weighed delivery boxes, keeps the form's working state in a local file, pages through
 * the item grid and reprints the last document. A weigh click reads a gross weight from one of two
 * scale paths and appends a new box to dbm. It then stamps item rows that have no box with that
 * box number and rewrites SDdata.txt through deleteTemp and saveDeliveryCommandItem.
 * ObtainTemporaryTable reads the same single JSON line back to restore the form. The focused-row
 * handler recomputes pageT and currentP from pageS, and the up/down buttons navigate from the
 * currentP it last set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.Model.ProductStore;
using PosCommons.UI;
using DevExpress.XtraGrid.Columns;
using PosCommons.Module;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using MainProject;
using DevExpress.XtraGrid;
using System.Drawing.Printing;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using NLog;
using PrintTemplate.Model;
using PosCommons.Moudule.DLL;
using PosCommons.CustomerScreen;

namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        #region btnWeight_Click 称重事件
        /// <summary>
        /// Weighs the current basket and turns every not-yet-boxed item row into a new box record.
        /// Nothing happens when the grid is empty.
        /// </summary>
        private void btnWeight_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvData.RowCount > 0)
                {
                    // Counts rows whose BOX_ID is either null or 0 as unboxed. If there are none,
                    // the click stops with a tip before any scale call.
                    int isize = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Count();
                    if (isize <= 0)
                    {
                        MessageUtil.ShowMessageBox("当前无商品数据,不能整筐称重!", "提示信息", MsgBoxType.Tip);
                        return;
                    }

                    // With scale type "SG" the gross weight comes from the weight label. Any other
                    // type reads the weight from sHelper's scale client.
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        send_zero();

                        if (dbm == null)
                        {
                            dbm = new List<DeliveryBoxModel>();
                        }
                        Int32 maxbox = 0;
                        if (dbm == null || dbm.Count <= 0)
                        {
                            maxbox = 1;
                        }
                        else
                        {
                            // The next box number is the last list entry's BOX_ID plus one, so it
                            // depends on list order, not on the largest number. Boxes 1, 2 give 3;
                            // an empty list gives 1.
                            maxbox = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID) + 1;
                        }

                        // When no tare is set yet, it falls back to the user's configured WEIGHT.
                        // A null or negative value aborts the click before any box is created.
                        if (BoxWeight.box_deviation == 0)
                        {
                            if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MsgBoxType.Tip);
                                return;
                            }
                            else
                            {
                                BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;
                            }
                        }
                        this.lblBoxDeviationMessage.Text = "";

                        DeliveryBoxModel dbom = new DeliveryBoxModel();
                        dbom.BOX_ID = maxbox;
                        // The label text must parse as a decimal. Otherwise Convert throws and the
                        // outer catch shows the error, with no box recorded.
                        dbom.WEIGHT = Convert.ToDecimal(lblProductWeight.Text);

                        // Sums the weights of rows with BOX_ID null or 0; null weights add
                        // nothing.
                        Decimal totalweight = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT) ?? 0;
                        dbom.CARRY_BOX = cbCarryBox.Checked == true ? "Y" : "N";
                        dbom.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;
                        dbom.BOX_WEIGHT = this.tWeight;
                        //计算误差
                        Decimal deviwdec = (dbom.WEIGHT ?? 0) - totalweight - (dbom.BOX_WEIGHT ?? 0);
                        //整筐称重要减去皮重(整筐称重的商品指的是扫描了组合编码最后一个商品操作的称重)
                        if (cbCarryBox.Checked == true)
                        {
                            // The deviation is gross minus item weight minus tare. For example,
                            // 12.5 − 10.0 − 2.0 = 0.5; with maxWcWeight 0.3 the warning appears.
                            // The check runs only with the carry-box option on, and it only warns:
                            // the box is still recorded below.
                            if (Math.Abs(deviwdec) > Convert.ToDecimal(this.maxWcWeight)) //超过误差
                            {
                                this.lblBoxDeviationMessage.Text = "第" + maxbox + "筐商品整筐称重误差超出允许范围!\r\n[误差:" +
                                Math.Abs(deviwdec) + "公斤]";
                                if (this.onLineSubCustomerScreen != null)
                                {
                                    this.onLineSubCustomerScreen.ChangeBoxPrompt(this.lblBoxDeviationMessage.Text, "请换筐");
                                }
                            }
                        }

                        foreach (DeliveryItemDtlModel item in dimList)
                        {
                            // Only rows with a null BOX_ID receive the new number. Rows holding 0
                            // were counted in the weight sum but keep 0 here.
                            if (!item.BOX_ID.HasValue)
                            {
                                item.BOX_ID = maxbox;
                                gcData.RefreshDataSource();
                            }
                        }
                        // The box is appended after the rows are stamped, so the next click's
                        // maxbox reads this box's BOX_ID.
                        dbm.Add(dbom);
                        //清空皮重
                        this.tWeight = 0;
                        // tWeight is cleared before saving, so the file stores a tare of 0.
                        // deleteTemp empties the file and saveDeliveryCommandItem then writes the
                        // updated state.
                        deleteTemp();
                        saveDeliveryCommandItem();
                        if (this.onLineSubCustomerScreen != null)
                        {
                            this.onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                            // Clears the customer-screen prompt and re-sends the item list with
                            // the current focus.
                            this.onLineSubCustomerScreen.DeliveryBindData(this.dimList, this.gvData.FocusedRowHandle);
                        }
                    }
                    else
                    {
                        // This path acts only on a stable reading. An unstable scale makes the
                        // click do nothing, with no message.
                        if (sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.WeightStable == true)
                        {
                            sHelper.ClearScale();

                            if (dbm == null)
                            {
                                dbm = new List<DeliveryBoxModel>();
                            }
                            Int32 maxbox = 0;
                            if (dbm == null || dbm.Count <= 0)
                            {
                                maxbox = 1;
                            }
                            else
                            {
                                maxbox = Convert.ToInt32(dbm[dbm.Count - 1].BOX_ID) + 1;
                            }

                            if (BoxWeight.box_deviation == 0)
                            {
                                if (UserLoginModel.WEIGHT == null || UserLoginModel.WEIGHT < 0)
                                {
                                    MessageUtil.ShowMessageBox("请联系管理员设置固定皮重信息.", "提示信息", MsgBoxType.Tip);
                                    return;
                                }
                                else
                                {
                                    BoxWeight.box_deviation = (decimal)UserLoginModel.WEIGHT;
                                }
                            }
                            this.lblBoxDeviationMessage.Text = "";

                            DeliveryBoxModel dbom = new DeliveryBoxModel();
                            dbom.BOX_ID = maxbox;
                            // Same steps as the SG branch, except the gross weight comes from the
                            // scale client's GrossWeight value.
                            dbom.WEIGHT = (decimal)sHelper.m_Client.Terminal.CurrentScale.GrossWeight.WeightValue;

                            Decimal totalweight = dimList.Where(p => p.BOX_ID.GetValueOrDefault() == 0).Sum(p => p.WEIGHT) ?? 0;
                            dbom.CARRY_BOX = cbCarryBox.Checked == true ? "Y" : "N";
                            dbom.PRODUCT_STORE_ID = UserLoginModel.PRODUCT_STORE_ID;
                            dbom.BOX_WEIGHT = this.tWeight;
                            //计算误差
                            Decimal deviwdec = (dbom.WEIGHT ?? 0) - totalweight - (dbom.BOX_WEIGHT ?? 0);
                            //整筐称重要减去皮重(整筐称重的商品指的是扫描了组合编码最后一个商品操作的称重)
                            if (cbCarryBox.Checked == true)
                            {
                                if (Math.Abs(deviwdec) > Convert.ToDecimal(this.maxWcWeight)) //超过误差
                                {
                                    this.lblBoxDeviationMessage.Text = "第" + maxbox + "筐商品整筐称重误差超出允许范围!\r\n[误差:" +
                                    Math.Abs(deviwdec) + "公斤]";
                                    if (this.onLineSubCustomerScreen != null)
                                    {
                                        this.onLineSubCustomerScreen.ChangeBoxPrompt(this.lblBoxDeviationMessage.Text, "请换筐");
                                    }
                                }
                            }

                            foreach (DeliveryItemDtlModel item in dimList)
                            {
                                if (!item.BOX_ID.HasValue)
                                {
                                    item.BOX_ID = maxbox;
                                    gcData.RefreshDataSource();
                                }
                            }
                            dbm.Add(dbom);
                            //清空皮重
                            this.tWeight = 0;
                            deleteTemp();
                            saveDeliveryCommandItem();
                            if (this.onLineSubCustomerScreen != null)
                            {
                                this.onLineSubCustomerScreen.ChangeBoxPrompt("", "请换筐");
                                this.onLineSubCustomerScreen.DeliveryBindData(this.dimList, this.gvData.FocusedRowHandle);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown. Steps already done before the throw, such as
                // stamped rows, stay in place.
                logger.Error("btnWeight_Click ex:" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MsgBoxType.Tip);
            }
        }
        #endregion

        #region 保存 local temp
        /// <summary>
        /// 配送命令
        /// </summary>
        public void saveDeliveryCommandItem()
        {
            // Copies the form's current state into dmodel and writes it as one JSON line. Header
            // and command items are replaced only when non-null, so earlier values otherwise
            // survive in dmodel.
            try
            {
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
                dmodel.storeStatusId = storeStatusId;
                dmodel.productStoreTypeId = StoreType;
                dmodel.brandCode = BrandName;
                dmodel.box = dbm;
                dmodel.IS_CARRY_BOX = cbCarryBox.Checked;
                dmodel.tareWeight = this.tWeight;
                // label30 must hold a parsable date. If it does not, the exception reaches the
                // catch and nothing is written.
                dmodel.posting_date = Convert.ToDateTime(label30.Text);
                dmodel.ps_mode = label7.Text;
                dmodel.factoryName = lblFacilityName.Text;
                dmodel.store = psm;
                dmodel.newDocId = NewDocId;
                if (OrderHeaderModel != null)
                {
                    dmodel.orderHeaderModel = OrderHeaderModel;
                }

                String bjson = JsonConvert.SerializeObject(dmodel);
                #region JSON格式代码
                String strpath = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                // StreamWriter with a path overwrites the file, leaving exactly the one line that
                // ObtainTemporaryTable reads with ReadLine.
                using (StreamWriter sw = new StreamWriter(strpath))
                {
                    sw.WriteLine(bjson);
                }
                #endregion
            }
            catch (Exception ex)
            {
                logger.Error("saveDeliveryCommandItem" + ex.Message);
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MsgBoxType.Tip);
            }
        }

        /// <summary>
        /// 获取本地暂存表信息
        /// </summary>
        private void ObtainTemporaryTable()
        {
            // Restores the form from SDdata.txt, assigning fields one key at a time.
            try
            {
                String strpath = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                if (!File.Exists(strpath))
                {
                    // Creates an empty file if it is missing. An empty first line means nothing is
                    // restored.
                    File.Create(strpath).Close();
                }
                String sttr = "";
                using (StreamReader sr = new StreamReader(strpath))
                {
                    sttr = sr.ReadLine();
                }
                if (!string.IsNullOrEmpty(sttr))
                {
                    if (sttr.Trim() != "")
                    {
                        string str_info = sttr.ToString();
                        //转换 成json数据
                        JObject jsonObj = (JObject)JsonConvert.DeserializeObject(str_info);
                        string currentDT = ((object)jsonObj["factoryName"]).ToString();
                        this.lblFacilityName.Text = currentDT;
                        currentDT = ((object)jsonObj["store"]).ToString();
                        psm = JsonConvert.DeserializeObject<ProductStoreModel>(currentDT);
                        //称重筐列表
                        currentDT = ((object)jsonObj["box"]).ToString();
                        dbm = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(currentDT);
                        //配送命令头
                        currentDT = ((object)jsonObj["commandHeader"]).ToString();
                        deliveryCommandHeaderModel = JsonConvert.DeserializeObject<DeliveryCommandHeaderDtlModel>(currentDT);
                        //配送命令行
                        currentDT = ((object)jsonObj["commandItems"]).ToString();
                        deliveryCommandItemModel = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(currentDT);
                        //配送出库
                        currentDT = ((object)jsonObj["items"]).ToString();
                        dimList = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(currentDT);
                        //2018-07-30单号
                        currentDT = ((object)jsonObj["newDocId"]).ToString();
                        this.NewDocId = currentDT;
                        //采购头
                        currentDT = ((object)jsonObj["orderHeaderModel"]).ToString();
                        OrderHeaderModel = JsonConvert.DeserializeObject<DistributeHeaderModel>(currentDT);
                        //皮重
                        currentDT = ((object)jsonObj["tareWeight"]).ToString();
                        // An empty tareWeight value restores the tare as 0.
                        this.tWeight = String.IsNullOrEmpty(currentDT) ? 0 : Convert.ToDecimal(currentDT);
                        // Rebinds the grid to the restored item list so boxed rows repaint.
                        this.gcData.DataSource = dimList;
                        currentDT = ((object)jsonObj["IS_CARRY_BOX"]).ToString();
                        IS_CARRY_BOX = Convert.ToBoolean(currentDT);
                        currentDT = ((object)jsonObj["posting_date"]).ToString();
                        // The stored posting date is shown reformatted as yyyy-MM-dd.
                        this.label30.Text = Convert.ToDateTime(currentDT).ToString("yyyy-MM-dd");
                        currentDT = ((object)jsonObj["ps_mode"]).ToString();
                        this.label7.Text = currentDT;
                        currentDT = ((object)jsonObj["storeStatusId"]).ToString();
                        dmodel.storeStatusId = currentDT;
                        currentDT = ((object)jsonObj["productStoreTypeId"]).ToString();
                        dmodel.productStoreTypeId = currentDT;
                        currentDT = ((object)jsonObj["brandCode"]).ToString();
                        dmodel.brandCode = currentDT;

                        // Store labels and type come from the restored store model only when one
                        // was saved, and the status is then set to "OPEN".
                        if (psm != null)
                        {
                            this.lblStoreName.Text = psm.STORE_NAME;
                            this.BrandName = psm.BRAND_NAME;
                            this.DanStoreName = psm.STORE_NAMES;
                            this.StoreType = psm.PRODUCT_STORE_TYPE_ID;
                            this.storeStatusId = "OPEN";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("OnLineManualDelivery  ObtainTemporaryTable加载数据失败:" + ex.Message);
            }
        }


        /// <summary>
        /// 重写txt文档
        /// </summary>
        private void deleteTemp()
        {
            try
            {
                // Truncates the state file to empty. Errors are rethrown, so the caller's catch
                // handles them.
                string mPathName = AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt";
                File.WriteAllText(mPathName, string.Empty);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        //已装筐的行标记为绿色
        private void gvData_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                // Rows whose BOX_ID is greater than 0 are painted green. A null cell counts as 0
                // and keeps the default colour.
                int type = gvData.GetRowCellValue(e.RowHandle, "BOX_ID") == null ? 0 : Convert.ToInt32(gvData.GetRowCellValue(e.RowHandle, "BOX_ID"));
                if (type > 0)
                {
                    e.Appearance.BackColor = Color.PaleGreen;
                }
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            //上下键生成分页
            pageT = gvData.RowCount / pageS;
            // pageT is the page count rounded up. With pageS 10 and 25 rows, 25/10 = 2 plus one
            // for the remainder gives 3.
            if (gvData.RowCount % pageS > 0)
            {
                pageT++;
            }
            // currentP is the 1-based page of the focused row. Handle 14 gives 15/10 = 1 plus one
            // for the remainder, so page 2.
            currentP = (e.FocusedRowHandle + 1) / pageS;
            if ((e.FocusedRowHandle + 1) % pageS > 0)
            {
                currentP++;
            }
            // A handle of −1 gives 0/pageS with no remainder, so this clamps the page to 1.
            if (currentP == 0)
            {
                currentP = 1;
            }
            // Up is disabled on the first row and down on the last row.
            if (e.FocusedRowHandle == 0)
            {
                this.btnDeliveryPUp.Enabled = false;
            }
            else
            {
                this.btnDeliveryPUp.Enabled = true;
            }

            if (e.FocusedRowHandle == gvData.RowCount - 1)
            {
                this.btnDeliveryPDown.Enabled = false;
            }
            else
            {
                this.btnDeliveryPDown.Enabled = true;
            }
            if (this.onLineSubCustomerScreen != null)
            {
                onLineSubCustomerScreen.DeliveryBindData(this.dimList, e.FocusedRowHandle);
            }
        }

        private void btnDeliveryPUp_Click(object sender, EventArgs e)
        {
            // This branch runs when currentP is past page 1. From a row inside the page it jumps
            // to that page's first row (handle 14 → 10). From a page's first row it jumps to the
            // previous page's start (handle 10, page 2 → 0).
            if (currentP * pageS - pageS > 0)
            {
                int I = 0;
                if (gvData.FocusedRowHandle % pageS == 0)
                {
                    I = 1;
                }
                gvData.FocusedRowHandle = (currentP - 1 - I) * pageS;
            }
            else
            {
                gvData.FocusedRowHandle = 0;
            }
        }

        private void btnDeliveryPDown_Click(object sender, EventArgs e)
        {
            // Jumps to the next page's first row while it exists, otherwise to the last row. With
            // pageS 10 and 25 rows, page 2 → 20 and page 3 → 24.
            if (((currentP - 1) * pageS + pageS) < gvData.RowCount)
            {
                gvData.FocusedRowHandle = (currentP - 1) * pageS + pageS;
            }
            else
            {
                gvData.FocusedRowHandle = gvData.RowCount - 1;
            }
        }




        private void print(String docId)
        {
            try
            {
                StringBuilder str = new StringBuilder();
                // The request body is built by concatenating docId and scaleId into a JSON string.
                str.Append("{\"docId\":\"" + docId + "\",\"scaleId\":\"" + scaleId + "\"}");
                String urlStr = UrlStr + "api/system/factory/delivery/print";

                String orderStr = RestClient.postHttp(urlStr, str.ToString());

                JObject jsonObj = (JObject)JsonConvert.DeserializeObject(orderStr);
                String msg = ((object)jsonObj["msg"]).ToString();

                // The response code "0" means success. Any other code shows the server's msg and
                // stops.
                if ("0".Equals(jsonObj["code"].ToString()))
                {
                    printOrderData(jsonObj);
                    // After printOrderData, printing runs only when both headers and items have
                    // entries. boxItems is passed as is.
                    if (headers.Count > 0 && items.Count > 0)
                    {
                        object b = null;
                        DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintDeliveryTemplate",
                         new object[] { headers, items, boxItems }, out b);
                        // The template DLL's result is checked only when it is non-null. A false
                        // result shows a failure alert; a null result is ignored.
                        if (b != null)
                        {
                            if (!(Boolean)(b))
                            {
                                MessageUtil.ShowMessageBox("打印失败.", MsgBoxType.Alert);
                            }
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox(msg, "提示信息", MsgBoxType.Tip, 5);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Network, parse or DLL errors all end here with a generic message and a debug
                // log.
                MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息", MsgBoxType.Tip);
                logger.Debug("打印上笔异常：" + ex.Message);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                String docId = "";
                // Takes the document number from the ini file's System section. An empty value is
                // logged and nothing is printed.
                docId = UtilCommons.iniReadValue("System", "SDOrderNo");
                if (docId == "")
                {
                    logger.Debug("打印订单号为空");
                    return;
                }
                print(docId);
            }
            catch (Exception ex)
            {
                logger.Error("btnPrint_Click ex:" + ex.Message);
                MessageUtil.ShowMessageBox("打印上笔失败，请稍后再试！", "提示信息", MsgBoxType.Tip);
            }
        }
    }
}
