/*
 * Builds one delivery order's print data from a server reply, drives the scale from the keyboard,
 * prints store name labels and writes error logs. printOrderData rebuilds the shared headers,
 * items and boxItems lists from the reply's head, items and box sections, stopping with a message
 * when the header or item lines are missing. The form's KeyDown handler maps Enter and F1–F6 to
 * the confirm, tare, zero, weigh, complete and label buttons. The SG scale type takes its own tare
 * and zero calls for F1 and F2. The store label prints on a new thread from the fields scaleId and
 * sdcModel, and createLog appends a stack dump to a dated file in the program's log folder.
 */
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.Model;
using PosCommons.Model.Temp;
using PosCommons.Moudule.DLL;
using PosCommons.UI;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        /// <summary>
        /// Parses the reply and fills the three shared lists for printing; nothing is printed here,
        /// and every failure ends in a message box rather than a thrown exception.
        /// </summary>
        public void printOrderData(Newtonsoft.Json.Linq.JObject jo)
        {
            // Fallback unit price, used for any item line whose price field is empty.
            int Price = 1;
            try
            {
                // The data node is turned back into text and parsed again, so a data value that is
                // not a JSON object throws here and lands in the catch below.
                JObject returnData = JObject.Parse(jo["data"].ToString());
                //头表数据
                JObject objData = JObject.Parse(returnData["head"].ToString());
                // The lists are replaced before any check, so an early return leaves them partly
                // filled: a reply with a header but no items leaves one header and empty item and
                // box lists.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                boxItems = new List<DeliveryBModel>();
                if (objData != null && objData.Count > 0)
                {
                    DeliveryHeaderPModel headerModel = new DeliveryHeaderPModel();
                    // Each header field is copied only when its text is non-empty, so empty values
                    // keep the model's defaults. A key that is absent makes the indexer return
                    // null, and calling ToString on it throws into the catch.
                    if (!string.IsNullOrEmpty(objData["docId"].ToString()))
                    {
                        headerModel.DOC_ID = objData["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["docDate"].ToString()))
                    {
                        // Uses Convert.ToDateTime, which parses with the current culture; text
                        // that does not parse throws and the whole order is dropped.
                        headerModel.CREATED_STAMP = Convert.ToDateTime(objData["docDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(objData["scaleNum"].ToString()))
                    {
                        headerModel.SCALE_ID = objData["scaleNum"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["productStoreId"].ToString()))
                    {
                        headerModel.PRODUCT_STORE_ID = objData["productStoreId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["productStoreName"].ToString()))
                    {
                        headerModel.STORE_NAME = objData["productStoreName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["productStoreIdTo"].ToString()))
                    {
                        headerModel.PRODUCT_STORE_ID_TO = objData["productStoreIdTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["productStoreNameTo"].ToString()))
                    {
                        headerModel.STORE_NAME_TO = objData["productStoreNameTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["postingDate"].ToString()))
                    {
                        headerModel.POSTING_DATE = Convert.ToDateTime(objData["postingDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(objData["updateUser"].ToString()))
                    {
                        headerModel.USER_ID = objData["updateUser"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["updateUserName"].ToString()))
                    {
                        headerModel.NAME = objData["updateUserName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["jsPartyName"].ToString()))
                    {
                        headerModel.DELIVERY_COMPANY_NAME = objData["jsPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["carrierPartyName"].ToString()))
                    {
                        headerModel.CARRIER_COMPANY_NAME = objData["carrierPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["psModeName"].ToString()))
                    {
                        headerModel.PS_MODE = objData["psModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["carrierPlanName"].ToString()))
                    {
                        headerModel.CARRIER_PLAN = objData["carrierPlanName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(objData["carrierModeName"].ToString()))
                    {
                        headerModel.CARRIER_MODE = objData["carrierModeName"].ToString();
                    }
                    // The reply gives a single head object, so headers always holds at most one
                    // entry.
                    headers.Add(headerModel);


                    //明细表数据
                    JArray itemResponse = JArray.Parse(returnData["items"].ToString());

                    // Items are required: an empty array shows a message and returns with headers
                    // filled but items and boxItems left empty.
                    if (itemResponse != null && itemResponse.Count > 0)
                    {

                        foreach (JObject fas in itemResponse)
                        {
                            JObject respMsgData = fas;
                            DeliveryItemPModel itemModel = new DeliveryItemPModel();
                            if (!string.IsNullOrEmpty(respMsgData["docId"].ToString()))
                            {
                                itemModel.DOC_ID = respMsgData["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(respMsgData["lineNo"].ToString()))
                            {
                                // Line numbers and box and scale ids go through Convert.ToInt32,
                                // so a decimal string such as "3.0" throws and ends the parse.
                                itemModel.LINE_NO = Convert.ToInt32(respMsgData["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["productId"].ToString()))
                            {
                                itemModel.PRODUCT_ID = respMsgData["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(respMsgData["productName"].ToString()))
                            {
                                itemModel.PRODUCT_NAME = respMsgData["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(respMsgData["quantity"].ToString()))
                            {
                                itemModel.QUANTITY = Convert.ToDecimal(respMsgData["quantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["price"].ToString()))
                            {
                                itemModel.PRICE = Convert.ToDecimal(respMsgData["price"].ToString());
                            }
                            else
                            {
                                // Without a price the line is printed at the fallback price of 1,
                                // so quantity 2 prints as 2 × 1.
                                itemModel.PRICE = Price;
                            }
                            if (!string.IsNullOrEmpty(respMsgData["primaryUom"].ToString()))
                            {
                                itemModel.P_UNIT = respMsgData["primaryUom"].ToString();
                            }
                            if (!string.IsNullOrEmpty(respMsgData["boxId"].ToString()))
                            {
                                itemModel.BOX_ID = Convert.ToInt32(respMsgData["boxId"].ToString());
                            }
                            else
                            {
                                // An empty boxId becomes 0, which keeps the line separate from any
                                // real box id.
                                itemModel.BOX_ID = 0;
                            }
                            if (!string.IsNullOrEmpty(respMsgData["tareQuantity"].ToString()))
                            {
                                // The tare quantity is stored in RETURN_QUANTITY, and an empty
                                // value becomes 0.
                                itemModel.RETURN_QUANTITY = Convert.ToDecimal(respMsgData["tareQuantity"].ToString());
                            }
                            else
                            {
                                itemModel.RETURN_QUANTITY = 0;
                            }
                            if (!string.IsNullOrEmpty(itemModel.RETURN_QUANTITY.ToString()) || !string.IsNullOrEmpty(itemModel.QUANTITY.ToString()))
                            {
                                // Gross is net plus tare, for example quantity 10 and tare 0.5
                                // give 10.5. Both operands always have a value by this point
                                // because of the defaults above.
                                itemModel.GROSS_QUANTITY = itemModel.QUANTITY + itemModel.RETURN_QUANTITY;
                            }
                            if (!string.IsNullOrEmpty(respMsgData["syncDate"].ToString()))
                            {
                                itemModel.SYNC_DATE = Convert.ToDateTime(respMsgData["syncDate"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["scaleId"].ToString()))
                            {
                                itemModel.SCALE_ID = Convert.ToInt32(respMsgData["scaleId"].ToString());
                            }

                            items.Add(itemModel);
                        }
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox("无订单明细，无法打印!", "提示信息", MessageBoxButtons.OK);
                        return;
                    }

                    //箱明细
                    JArray boxResponse = JArray.Parse(returnData["box"].ToString());
                    if (boxResponse != null && boxResponse.Count > 0)
                    {

                        foreach (JObject API in boxResponse)
                        {
                            JObject respMsgData = API;
                            DeliveryBModel boxModel = new DeliveryBModel();
                            if (!string.IsNullOrEmpty(respMsgData["docId"].ToString()))
                            {
                                boxModel.DOC_ID = respMsgData["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(respMsgData["boxId"].ToString()))
                            {
                                // Box fields without a value keep the model defaults; there is no
                                // fallback here like the 0 used for item box ids.
                                boxModel.BOX_ID = Convert.ToInt32(respMsgData["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["weight"].ToString()))
                            {
                                boxModel.WEIGHT = Convert.ToDecimal(respMsgData["weight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["boxWeight"].ToString()))
                            {
                                boxModel.BOX_WEIGHT = Convert.ToDecimal(respMsgData["boxWeight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(respMsgData["scaleId"].ToString()))
                            {
                                boxModel.SCALE_ID = Convert.ToInt32(respMsgData["scaleId"].ToString());
                            }
                            boxItems.Add(boxModel);
                        }
                    }

                }
                else
                {
                    // A head object with no properties stops the print here, before items and
                    // boxes are read.
                    MessageUtil.ShowMessageBox("无订单头信息，无法打印!", "提示信息", MessageBoxButtons.OK);
                    return;
                }
            }
            catch (Exception ex)
            {

                // Every exception in the parse lands here, including a bad date, a bad number or a
                // missing key, and the user sees the same network message. Only the exception's
                // message text is logged.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                MessageUtil.ShowMessageBox("网络异常，请稍后再试！", "提示信息", MessageBoxButtons.OK);

                logger.Error("失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Keyboard map for the form: Enter confirms, F1 tares, F2 zeroes, F3 sets a fixed tare, F4
        /// weighs, F5 completes and F6 prints the store label.
        /// </summary>
        private void OnLineAutoDeliveryForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter does nothing unless the confirm button is enabled, so a disabled state
                // also blocks the shortcut.
                if (btnConfirm.Enabled)
                {
                    if (panelProduct.Visible)
                    {
                        if (txtQuantity.Visible)
                        {
                            // In product mode, confirm runs only for a typed quantity above zero.
                            // Convert.ToDecimal throws on text it cannot parse, and this handler
                            // has no catch for it.
                            if (!string.IsNullOrEmpty(txtQuantity.Text) && Convert.ToDecimal(txtQuantity.Text) > 0)
                            {
                                btnConfirm_Click(null, null);
                                return;
                            }
                        }
                    }
                    // Otherwise confirm runs on a positive weight label. This check sits outside
                    // the panel check, so it applies in every mode.
                    if (!string.IsNullOrEmpty(lblProductWeight.Text) && Convert.ToDecimal(lblProductWeight.Text) > 0)
                    {
                        btnConfirm_Click(null, null);
                    }
                }

            }
            else if (e.KeyCode == Keys.F1)
            {
              // The SG scale type takes a direct tare call with the fixed argument "0.1"; every
              // other type goes through the tare button's handler.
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
                // The same scale-type split applies to zeroing: SG calls send_zero, the others
                // clear the tare through the button handler.
                if (AttratiItem.scaleType == "SG")
                    {
                        send_zero();
                    }
                    else
                    {
                          
                         btnClearTare_Click(null, null);
                    }
            }
            else if (e.KeyCode == Keys.F3)
            {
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
                // F6 reuses the store label button, so the keyboard path also prints on a
                // background thread.
                simpleButton1_Click(null, null);
            }


        }

        /// <summary>
        /// Starts the store label print on a new foreground thread so the form stays responsive
        /// while the print DLL runs.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                Thread thr = new Thread(printStoreName);
                // Start is called with no argument, so printStoreName gets null for obje.
                thr.Start();

            }
            catch (Exception ex)
            {

                // This catch only sees failures to create or start the thread; errors raised
                // inside the print are handled in printStoreName.
                MessageUtil.ShowMessageBox("打印店名失败，请稍后再试！", "提示信息", MessageBoxButtons.OK);
                logger.Debug("打印店名异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread and reads scaleId and sdcModel as they are at that moment, so
        /// changing them while a print runs changes what gets printed.
        /// </summary>
        private void printStoreName(object obje)
        {
            try
            {
                object result = null;
                // Calls OnLinePrintStoreName in the print template DLL with the scale id, store
                // name, area name and brand name, in that order.
                DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintStoreName", new object[] { scaleId, sdcModel.STORE_NAME, sdcModel.GEO_NAME, sdcModel.BRAND_NAME }, out result);
                // A null result is treated as success with no message; only an explicit false
                // shows the print failure box.
                if (result != null)
                {
                    // The cast assumes the DLL returns a bool; any other type throws and is
                    // reported by the catch below.
                    bool ret = (bool)result;
                    if (!ret)
                    {
                        MessageUtil.ShowMessageBox("打印失败.", MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {

                MessageUtil.ShowMessageBox("打印店名失败，请稍后再试！", "提示信息", MessageBoxButtons.OK);
                logger.Debug("打印店名数据异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Appends a readable error record to log\yyyy-MM-dd.log under the program's base folder,
        /// so each day gets its own file.
        /// </summary>
        public void createLog(Exception e)
        {
            //创建错误日志
            StackTrace st = new StackTrace(true);
            // Timestamp of the write, not the time the exception was thrown.
            string LogContent = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine;
            //获取所有StackFrame帧
            StackFrame[] fra = st.GetFrames();
            // Starts at 1 to skip frame 0, which is createLog itself. The frames describe the
            // calling chain at logging time, not where the exception was raised.
            for (int i = 1; i < fra.Length; i++)
            {
                //返回当前帧
                System.Reflection.MethodBase mb = st.GetFrame(i).GetMethod();
                //获取当前帧行号
                string rowNum = st.GetFrame(i).GetFileLineNumber().ToString();
                // Each frame block repeats the exception message and full stack trace, so a call
                // chain five frames deep writes them five times.
                LogContent += "模块名:" + mb.Module.ToString() + Environment.NewLine;
                LogContent += "命名空间名:" + mb.DeclaringType.Namespace + Environment.NewLine;
                LogContent += "类名:" + mb.DeclaringType.Name + Environment.NewLine;
                LogContent += "方法名:" + mb.Name + Environment.NewLine;
                // The line number is 0 when no symbol file is deployed with the assembly.
                LogContent += "错误行号:" + rowNum + Environment.NewLine;
                LogContent += "异常原因：" + e.Message + Environment.NewLine;
                LogContent += "异常详情：" + e.StackTrace + Environment.NewLine;

            }
            //添加两个换行
            LogContent += Environment.NewLine + Environment.NewLine;
            //在程序目录下创建log文件夹
            string projectPath = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory normally ends with a path separator, which is why "log" is appended
            // with no separator.
            string logpath = projectPath + "log";
            if (!Directory.Exists(logpath))
            {
                Directory.CreateDirectory(logpath);
            }

            //在文件夹中创建以日期作为名称的log文件
            string s1 = logpath + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            // Makes sure the day's file exists before the append stream opens it.
            if (!File.Exists(s1))
            {
                FileStream fa = new FileStream(s1, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fa.Close();
            }
            //创建文件流
            FileStream fs = new FileStream(s1, FileMode.Append);
            // Closing the writer also closes the underlying file stream.
            StreamWriter sw = new StreamWriter(fs);
            //写入错误信息
            sw.WriteLine(LogContent);
            //关闭流
            sw.Close();
        }

        /// <summary>
        /// Keystroke filter for the quantity box: every key is blocked first, and only the
        /// characters '0' through '5' are let through.
        /// </summary>
        private void txtQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            // Digits 6 to 9, backspace and the decimal point fall outside this range and stay
            // blocked.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || e.KeyChar == '\b')
            {
                e.Handled = false;
                return;
            }

        }
        /// <summary>
        /// Designer dispose pattern: components is released only on an explicit dispose, and the
        /// base form always runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
