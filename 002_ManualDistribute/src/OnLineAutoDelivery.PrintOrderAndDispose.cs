/*
 * Parses a delivery order payload into header, line and box records, maps keys to weighing-scale
 * actions, prints store-name labels on a worker thread, appends exception details to a daily log
 * file, and turns an entered package count into a delivery quantity. The key handler ties the
 * screen together: Enter confirms once a positive quantity or weight is present, and F1 to F6
 * route to tare, zero, fixed tare, weigh, complete and store-name printing. printOrderData
 * replaces the shared headers, items and boxItems lists on every call, so later readers see only
 * the latest order. The quantity conversion prefers dcModel and falls back to pModel, writing its
 * result into txtQuantity.
 */
using System;
using System.Windows.Forms;
using PosCommons;
using PosCommons.UI;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Threading;
using PrintTemplate.Model;
using PosCommons.Model.DistributeModel;
using NLog;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        /// <summary>
        /// Reads jo["data"] as an object with "head", "items" and "box" parts and fills the form's
        /// headers, items and boxItems lists with one header, one record per line and one record
        /// per box; it builds these lists and makes no print call itself.
        /// </summary>
        public void printOrderData(JObject jo)
        {
            // Fallback unit price for any line whose "price" value is empty.
            int price = 1;
            try
            {
                // Each part is re-parsed from its string form. A missing "data" or "head" key
                // yields null, so ToString throws and control goes straight to the catch block.
                JObject datas = JObject.Parse(jo["data"].ToString());
                JObject head = JObject.Parse(datas["head"].ToString());
                // The three lists are replaced before any field is checked, so a payload that
                // fails part-way leaves them holding only what was added before the failure.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                boxItems = new List<DeliveryBModel>();
                // An empty head object skips everything and shows the no-header message in the
                // else branch below.
                if (head != null && head.Count > 0)
                {
			        DeliveryHeaderPModel p = new DeliveryHeaderPModel();
                    // Each header key must be present: a missing key gives a null token and
                    // ToString throws. A key that is present but empty only leaves that property
                    // unset.
                    if (!string.IsNullOrEmpty(head["docId"].ToString()))
                    {
                        p.DOC_ID = head["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["updateDate"].ToString()))
                    {
                        // Convert.ToDateTime throws on text that is not a date, which aborts the
                        // whole parse through the catch block.
                        p.CREATED_STAMP = Convert.ToDateTime(head["updateDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(head["scaleNum"].ToString()))
                    {
                        p.SCALE_ID = head["scaleNum"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["productStoreId"].ToString()))
                    {
                        p.PRODUCT_STORE_ID = head["productStoreId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["productStoreName"].ToString()))
                    {
                        p.STORE_NAME = head["productStoreName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["productStoreIdTo"].ToString()))
                    {
                        p.PRODUCT_STORE_ID_TO = head["productStoreIdTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["productStoreNameTo"].ToString()))
                    {
                        p.STORE_NAME_TO = head["productStoreNameTo"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["postingDate"].ToString()))
                    {
                        p.POSTING_DATE = Convert.ToDateTime(head["postingDate"].ToString());
                    }
                    if (!string.IsNullOrEmpty(head["updateUser"].ToString()))
                    {
                        p.USER_ID = head["updateUser"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["updateUserName"].ToString()))
                    {
                        p.NAME = head["updateUserName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["jsPartyName"].ToString()))
                    {
                        p.DELIVERY_COMPANY_NAME = head["jsPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["carrierPartyName"].ToString()))
                    {
                        p.CARRIER_COMPANY_NAME = head["carrierPartyName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["psModeName"].ToString()))
                    {
                        p.PS_MODE = head["psModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["carrierPlanName"].ToString()))
                    {
                        p.CARRIER_PLAN = head["carrierPlanName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["carrierModeName"].ToString()))
                    {
                        p.CARRIER_MODE = head["carrierModeName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(head["storeCurrency"].ToString()))
                    {
                        p.STORE_CURRENCY = head["storeCurrency"].ToString();
                    }
                    // The header is added before the lines are read, so an order without lines
                    // still leaves one entry in headers when the method returns early.
                    headers.Add(p);
                    //items

                    JArray its = JArray.Parse(datas["items"].ToString());
                    // An empty "items" array ends the method with a message, and the box part is
                    // then never read.
                    if (its != null && its.Count > 0)
                    {
                        foreach (JToken jt in its)
                        {
                            JObject j = (JObject)jt;
                            DeliveryItemPModel deliveryItemP = new DeliveryItemPModel();
                            if (!string.IsNullOrEmpty(j["docId"].ToString()))
                            {
                                deliveryItemP.DOC_ID = j["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(j["lineNo"].ToString()))
                            {
                                // Line numbers and box ids must be whole-number text, because
                                // Convert.ToInt32 throws on decimals such as "1.5".
                                deliveryItemP.LINE_NO = Convert.ToInt32(j["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["productId"].ToString()))
                            {
                                deliveryItemP.PRODUCT_ID = j["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(j["productName"].ToString()))
                            {
                                deliveryItemP.PRODUCT_NAME = j["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(j["quantity"].ToString()))
                            {
                                deliveryItemP.QUANTITY = Convert.ToDecimal(j["quantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["price"].ToString()))
                            {
                                deliveryItemP.PRICE = Convert.ToDecimal(j["price"].ToString());
                            }
                            else
                            {
                                // An empty price becomes 1 through the int fallback declared at
                                // the top of the method.
                                deliveryItemP.PRICE = price;
                            }
                            if (!string.IsNullOrEmpty(j["primaryUom"].ToString()))
                            {
                                deliveryItemP.P_UNIT = j["primaryUom"].ToString();
                            }
                            // An empty boxId becomes 0, so these lines share box 0.
                            if (!string.IsNullOrEmpty(j["boxId"].ToString()))
                            {
                                deliveryItemP.BOX_ID = Convert.ToInt32(j["boxId"].ToString());
                            }
                            else
                            {
                                deliveryItemP.BOX_ID = 0;
                            }
                            // The tare amount is kept in RETURN_QUANTITY and defaults to 0.00 when
                            // empty.
                            if (!string.IsNullOrEmpty(j["tareQuantity"].ToString()))
                            {
                                deliveryItemP.RETURN_QUANTITY = Convert.ToDecimal(j["tareQuantity"].ToString());
                            }
                            else
                            {
                                deliveryItemP.RETURN_QUANTITY = 0.00m;
                            }
                            // Gross equals net plus tare. For example, quantity 10 and
                            // tareQuantity 0.5 give GROSS_QUANTITY 10.5.
                            if (!string.IsNullOrEmpty(deliveryItemP.RETURN_QUANTITY.ToString()) || !string.IsNullOrEmpty(deliveryItemP.QUANTITY.ToString()))
                            {
                                deliveryItemP.GROSS_QUANTITY = deliveryItemP.QUANTITY + deliveryItemP.RETURN_QUANTITY;
                            }
                            if (!string.IsNullOrEmpty(j["syncDate"].ToString()))
                            {
                                deliveryItemP.SYNC_DATE = Convert.ToDateTime(j["syncDate"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["scaleId"].ToString()))
                            {
                                deliveryItemP.SCALE_ID = Convert.ToInt32(j["scaleId"].ToString());
                            }
                            items.Add(deliveryItemP);
                        }
                    }
                    else
                    {
                        // Shows the no-line-details message and returns with items empty.
                        MessageUtil.ShowMessageBox("无订单明细，无法打印!", "提示信息", 5);
                        return;
                    }
                    //boxItems
                    JArray boxs = JArray.Parse(datas["box"].ToString());
                    // Box data is optional: an empty "box" array leaves boxItems empty and the
                    // method ends normally.
                    if (boxs != null && boxs.Count > 0)
                    {
                        foreach (JToken jt in boxs)
                        {
                            JObject j = (JObject)jt;
                            DeliveryBModel deliveryBoxP = new DeliveryBModel();
                            if (!string.IsNullOrEmpty(j["docId"].ToString()))
                            {
                                deliveryBoxP.DOC_ID = j["docId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(j["boxId"].ToString()))
                            {
                                deliveryBoxP.BOX_ID = Convert.ToInt32(j["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["weight"].ToString()))
                            {
                                deliveryBoxP.WEIGHT = Convert.ToDecimal(j["weight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["boxWeight"].ToString()))
                            {
                                deliveryBoxP.BOX_WEIGHT = Convert.ToDecimal(j["boxWeight"].ToString());
                            }
                            if (!string.IsNullOrEmpty(j["scaleId"].ToString()))
                            {
                                deliveryBoxP.SCALE_ID = Convert.ToInt32(j["scaleId"].ToString());
                            }
                            boxItems.Add(deliveryBoxP);
                        }
                    }
                    else
                    {
                        //无箱信息
                    }
                }
                else
                {
                    // Reached only when head is empty. A missing head key throws instead and shows
                    // the generic message in the catch block.
                    MessageUtil.ShowMessageBox("无订单头信息，无法打印!", "提示信息", 5);
                    return;
                }
            }
            catch (Exception e)
            {
                // Any parse or conversion failure shows one generic message and logs only the
                // exception text. The lists are emptied, so nothing is printed.
                headers = new List<DeliveryHeaderPModel>();
                items = new List<DeliveryItemPModel>();
                MessageUtil.ShowMessageBox("获取订单明细异常，请稍后再试！", "提示信息", 5);
                logger.Error("失败：" + e.Message);
            }
            
        }

        /// <summary>
        /// Form-level key dispatcher. Each function key calls the matching button handler with null
        /// sender and args, so those handlers must not rely on either argument.
        /// </summary>
        private void OnLineAutoDeliveryForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter does nothing while btnConfirm is disabled.
            if (e.KeyCode == Keys.Enter && this.btnConfirm.Enabled)
            {
                // A positive product quantity confirms once and ends the key; otherwise a
                // positive weight confirms. Each text must parse as a decimal, or
                // Convert.ToDecimal throws inside the key handler.
                if (this.panelProduct.Visible && this.txtQuantity.Visible && !string.IsNullOrEmpty(this.txtQuantity.Text) && Convert.ToDecimal(this.txtQuantity.Text) > 0.0m)
                {
                    this.btnConfirm_Click(null, null);
                    return;
                }
                // The weight label is read as a decimal, and only a value above zero triggers a
                // confirm.
                if (!string.IsNullOrEmpty(this.lblProductWeight.Text) && Convert.ToDecimal(this.lblProductWeight.Text) >decimal.Zero)
                {
                    this.btnConfirm_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // For scale type "SG", tare and zero go through send_tare and send_zero instead of
                // the button handlers used for other scale types.
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    // Passes the literal string "0.1" to send_tare.
                    send_tare("0.1");
                }
                else
                {
                    this.btnTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                {
                    send_zero();
                }
                else
                {
                    this.btnClearTare_Click(null, null);
                }
            }
            else if (e.KeyCode == Keys.F3)
            {
                this.btnFixedTare_Click(null, null);
            }
            else if (e.KeyCode == Keys.F4)
            {
                this.btnWeight_Click(null, null);
            }
            else if (e.KeyCode == Keys.F5)
            {
                this.btnComplete_Click(null, null);
            }
            else if (e.KeyCode == Keys.F6)
            {
                // F6 starts store-name printing in the same way as the button.
                this.simpleButton1_Click(null, null);
            }
        }

        /// <summary>
        /// Starts printStoreName on a new thread with no argument, so obje is null. The try only
        /// covers starting the thread, because printStoreName catches its own failures.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // A new Thread is a foreground thread by default, so a print still running keeps
                // the process alive until it finishes.
                Thread thred = new Thread(new ParameterizedThreadStart(printStoreName));
                thred.Start();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("打印店名失败，请稍后再试！", "提示信息", 5);
                logger.Debug("打印店名异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 打印店名
        /// </summary>
        private void printStoreName(object obje)
        {
            try
            {
                object locker = null;
                // Calls OnLinePrintStoreName in PrintTemplate.dll through DllInvoke with the scale
                // id and the store, geo and brand names from sdcModel. These fields are read from
                // the worker thread, and a null sdcModel throws into the catch block below.
                PosCommons.Moudule.DLL.DllInvoke.Invoke("PrintTemplate.dll", "PrintTemplate.Run", "OnLinePrintStoreName", new object[] { this.scaleId, this.sdcModel.STORE_NAME, this.sdcModel.GEO_NAME, this.sdcModel.BRAND_NAME }, out locker);
                // The result is treated as a bool. A null result shows no message, and only an
                // explicit false reports a failed print.
                if (locker != null)
                {
                    if (!(bool)locker)
                    {
                        MessageUtil.ShowMessageBox("打印失败.", 3);
                    }
                }
            }
            catch (Exception e)
            {
                MessageUtil.ShowMessageBox("打印店名失败，请稍后再试！", "提示信息", 5);
                logger.Debug("打印店名数据异常：" + e.Message);
            }
        }

        //创建日志


        public void createLog(Exception e)
        {
            // The stack trace is captured inside createLog, so frame 0 is createLog itself. The
            // loop starts at 1 to log only its callers.
            StackTrace trace = new StackTrace(true);
            string content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine;
            StackFrame[] sfs = trace.GetFrames();
            // Each caller frame adds a block with its module, namespace, class, method and line,
            // and the exception message and stack trace are repeated in every block.
            for (int i = 1; i < sfs.Length; i++)
            {
                MethodBase method = trace.GetFrame(i).GetMethod();    //获取方法名 ,应用程序堆栈顶部的方法要第零帧   
                // GetFileLineNumber returns 0 when no debug symbol information is available.
                string lineNum = trace.GetFrame(i).GetFileLineNumber().ToString();     //行号
                content += "模块名:" + method.Module.ToString() + Environment.NewLine;
                content += "命名空间名:" + method.DeclaringType.Namespace + Environment.NewLine;
                content += "类名:" + method.DeclaringType.Name + Environment.NewLine;
                content += "方法名:" + method.Name + Environment.NewLine;
                content += "错误行号:" + lineNum + Environment.NewLine;
                content += "异常原因：" + e.Message + Environment.NewLine;
                content += "异常详情：" + e.StackTrace + Environment.NewLine;
            }
            // Two blank lines separate one entry from the next in the file.
            content += Environment.NewLine + Environment.NewLine;



            //当前发布或运行的应用程序目录，他返回的最后带一个"\" 

            string nowPath = AppDomain.CurrentDomain.BaseDirectory;
            // Log files go into a "log" folder next to the application, which is created on first
            // use.
            string path = nowPath + "log";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            //路径 
            string nowPathAndName = path + "\\" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
            // The file name comes from the current date, so each calendar day gets its own log
            // file. A missing file is created empty before the append.
            if (!File.Exists(nowPathAndName))
            {
                //创建 
                FileStream fs = new FileStream(nowPathAndName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Close();
            }
            // Append mode adds to the end of the file, so earlier entries from the same day are
            // kept.
            FileStream fs1 = new FileStream(nowPathAndName, System.IO.FileMode.Append);
            StreamWriter fsWrite = new StreamWriter(fs1);
            //字符串      
            fsWrite.WriteLine(content);
            // Closing the writer also closes fs1 and flushes the text. An exception before this
            // line leaves the file handle open.
            fsWrite.Close();

        }

        /// <summary>
        /// Empty handler, so every key press reaches txtQuantity unchanged.
        /// </summary>
        private void txtQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Converts the package count in txtDeliveryQuantity into the quantity in txtQuantity.
        /// dcModel takes precedence over pModel, and when both are null nothing changes.
        /// </summary>
        private void txtDeliveryQuantity_EditValueChanged(object sender, EventArgs e)
        {
            // Clearing the package count also clears the quantity.
            if (this.txtDeliveryQuantity.Text == "")
            {
                this.txtQuantity.Text = "";
            }
            else
            {
                // The count text must be a whole number in every branch, because Convert.ToInt32
                // throws on text such as "2.5".
                if (dcModel != null)
                {
                    //自采
                    if (!string.IsNullOrEmpty(dcModel.PRIMARY_UNIT) && dcModel.PRIMARY_UNIT.Equals("WT_kg"))
                    {
                        // For a "WT_kg" primary unit, only PACK_TYPE "1" updates the quantity. Any
                        // other pack type leaves txtQuantity as it was.
                        if (dcModel.PACK_TYPE == "1")
                        {
                            decimal weight = Convert.ToDecimal(!dcModel.PACK_WEGIHT.HasValue ? "0.00" : dcModel.PACK_WEGIHT.ToString());
                            // Quantity is pack weight times count to three decimals. A missing
                            // PACK_WEGIHT counts as 0. For example, 2.5 and 4 give "10.000".
                            this.txtQuantity.Text = (weight * (decimal)Convert.ToInt32(this.txtDeliveryQuantity.Text)).ToString("f3");
                        }
                    }
                    else
                    {
                        // Missing YH_QUANTITY counts as 1, and missing MINOR_QUANTITY counts as 1.
                        decimal y = Convert.ToDecimal(!dcModel.YH_QUANTITY.HasValue ? "1.00" : dcModel.YH_QUANTITY.ToString());
                        // MINOR_QUANTITY is first rounded to a whole number with f0 before it
                        // divides y.
                        decimal x = y / Convert.ToDecimal(!dcModel.MINOR_QUANTITY.HasValue ? "1" : Convert.ToDecimal(dcModel.MINOR_QUANTITY).ToString("f0"));
                        // Rounded to a whole number. For example, YH_QUANTITY 10, MINOR_QUANTITY 3
                        // and count 2 give 3.333… × 2 = 6.67, shown as "7".
                        this.txtQuantity.Text = (x * (decimal)Convert.ToInt32(this.txtDeliveryQuantity.Text)).ToString("f0");
                    }
                }
                else
                {
                    //包装品
                    if (pModel != null)
                    {
                        // Same weight rule as the dcModel branch, but reading pModel.PACK_WEIGHT.
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            if (pModel.PACK_TYPE == "1")
                            {
                                // Missing PACK_WEIGHT counts as 0, so the quantity becomes
                                // "0.000". For example, 1.2 and 5 give "6.000".
                                decimal weight = Convert.ToDecimal(!pModel.PACK_WEIGHT.HasValue ? "0.00" : pModel.PACK_WEIGHT.ToString());
                                this.txtQuantity.Text = (weight * (decimal)Convert.ToInt32(this.txtDeliveryQuantity.Text)).ToString("f3");
                            }
                        }
                        else
                        {
                            // Integer product of pack size and count, where a missing
                            // PACK_QUANTITY counts as 1. For example, 12 and 5 give "60".
                            int packQuantity = Convert.ToInt32(!pModel.PACK_QUANTITY.HasValue ? "1" : pModel.PACK_QUANTITY.ToString());
                            this.txtQuantity.Text = (packQuantity * Convert.ToInt32(this.txtDeliveryQuantity.Text)).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the designer components container only on an explicit dispose, then lets the
        /// base Form free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // During finalization (disposing false), managed components are left alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
