/*
 * Lets the operator pick one product from a distribution web service; the caller reads the public
 * pm field after the dialog closes with OK. On load it checks the network: first the local Windows
 * connection state, then a ping of the host taken from UrlNet. It then fetches categories into
 * four paged category buttons and selects the first one. Choosing a category or entering a numeric
 * search queries the service again, rebuilds proList and recomputes the page count. productLoad
 * then maps one 34-item page onto the numbered product buttons. The static interStr carries the
 * network check result, so it is cleared before each check and read right after it.
 */
using DevExpress.XtraEditors;
using MainProject;
using NLog;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.Model.DistributeModel;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineProductChoice : Form
    {
        /// <summary>
        /// Windows connection state from wininet; the flags it writes back are tested against the
        /// MODEM and LAN bits below.
        /// </summary>
        [DllImport("winInet.dll")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);
        private const int INTERNET_CONNECTION_MODEM = 1;
        private const int INTERNET_CONNECTION_LAN = 2;
        /// <summary>
        /// Products of the current category or search result, shared by paging, productLoad and the
        /// product click lookup; each new query clears and refills it.
        /// </summary>
        List<ProductModel> proList = new List<ProductModel>();
        /// <summary>
        /// currentPage is 1-based, and pageNumber is the page count computed after each query.
        /// pageSize must equal the 34 product buttons in panel_productList, because productLoad
        /// maps page item n onto btnProduct_n.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 34;
        private int pageNumber = 0;
        private int currentPageNumber = 0;
        /// <summary>
        /// Supplies PRODUCT_STORE_ID for every product query.
        /// </summary>
        StoreDeliveryCommandModel sdcModel = null;
        /// <summary>
        /// Result of the dialog, set only when a clicked button's Tag matches a product in proList.
        /// </summary>
        public ProductModel pm = null;
        /// <summary>
        /// Stays null until a successful category response arrives; the category paging handlers
        /// index into it directly.
        /// </summary>
        List<ZdevParamContent> categoryList = null;
        /// <summary>
        /// Category buttons 0 to 3 in display order; the category paging math relies on this order
        /// and on the count of four.
        /// </summary>
        private List<PosCommons.UI.SoundButton> cbuttons = new List<PosCommons.UI.SoundButton>();
        /// <summary>
        /// 1-based page of categories shown on the four buttons; category page p shows categoryList
        /// entries (p-1)*4 through (p-1)*4+3.
        /// </summary>
        int currentCategoryPage = 1;
        /// <summary>
        /// Both values come from the System section of pos.ini in the working directory and default
        /// to empty, which would send an empty factoryId or scaleId.
        /// </summary>
        string scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", @".\pos.ini");
        string FactoryID = OperateIniFile.ReadIniData("System", "marketid", "", @".\pos.ini");
        /// <summary>
        /// Base service URL. Endpoint paths are appended directly, so it must end with a slash.
        /// YzUrl also requires a colon in it to find the host.
        /// </summary>
        public string UrlNet = "";
        /// <summary>
        /// Static and therefore shared by all instances. Only the text "网络正常" counts as reachable,
        /// and any other value, including empty, is treated as a failure.
        /// </summary>
        static string interStr = "";

        //初始化
        public OnLineProductChoice(StoreDeliveryCommandModel sdcModel,string Urlstr)
        {
            this.sdcModel = sdcModel;
            // Store the arguments before InitializeComponent so they are ready when the Load event
            // fetches data.
            UrlNet = Urlstr; //接口url的拼接
            InitializeComponent();
        }

        //退出按钮
        private void btnReturn_Click(object sender, EventArgs e)
        {
            Close();
        }

        //加载数据
        private void ProductChoice_Load(object sender, EventArgs e)
        {
            // Clear the leftover static result first. If the ping throws, MyPing leaves interStr
            // untouched, and the empty value then correctly reads as a failure.
            interStr = "";
            YzUrl();    //验证网络连接
            if (interStr != "网络正常")
            {
                // Shows a tip, sets its countdown to 5 and starts its timer; the same three-step
                // pattern is used for every message in this form.
                PosCommons.UI.TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                PosCommons.UI.TipsDialog.second = 5;
                PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
            }
            else
            {
                //分类
                string urlS = UrlNet.ToString() + "api/system/factory/delivery/selectProductType";
                // Synchronous GET on the UI thread. The reply is expected to be a JSON object with
                // code, msg and data; code "0" means success.
                string result = MainProject.RestClient.getHttp(urlS);
                JObject jo = (JObject)JsonConvert.DeserializeObject(result);
                string code = jo["code"].ToString();
                string message = jo["msg"].ToString();

                if (code == "0")
                {
                    // data is re-serialized and parsed as an array of objects. Each item must
                    // carry dictValue (the category code) and dictLabel (the caption), because a
                    // missing key makes ToString fail.
                    List<JObject> jolist = JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
                    if (jolist != null && jolist.Count > 0)
                    {
                        categoryList = new List<ZdevParamContent>();
                        foreach (JObject list in jolist)
                        {
                            ZdevParamContent zdevP = new ZdevParamContent();
                            if (!string.IsNullOrEmpty(list["dictValue"].ToString()))
                            {
                                zdevP.FL_CODE = list["dictValue"].ToString();
                            }
                            if (!string.IsNullOrEmpty(list["dictLabel"].ToString()))
                            {
                                zdevP.FX_NAME = list["dictLabel"].ToString();
                            }
                            categoryList.Add(zdevP);
                        }

                        cbuttons.Add(this.btncategory_0);
                        cbuttons.Add(this.btncategory_1);
                        cbuttons.Add(this.btncategory_2);
                        cbuttons.Add(this.btncategory_3);
                        // Fill only as many buttons as there are categories. For example, 3
                        // categories fill buttons 0 to 2 and leave button 3 as designed. With 4 or
                        // more, the first page of four is shown and the rest is reached by paging.
                        if (categoryList.Count < cbuttons.Count)
                        {
                            for (int i = 0; i < categoryList.Count; i++)
                            {
                                cbuttons[i].Text = categoryList[i].FX_NAME;
                                cbuttons[i].Tag = categoryList[i].FL_CODE;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < cbuttons.Count; i++)
                            {
                                cbuttons[i].Text = categoryList[i].FX_NAME;
                                cbuttons[i].Tag = categoryList[i].FL_CODE;
                            }
                        }
                        // Handlers are attached after Text and Tag are set, so the direct call
                        // below can read them.
                        foreach (var cbutton in cbuttons)
                            cbutton.Click += new EventHandler(btnCategory_Click);
                        // Simulate a click on the first button so the first category's products
                        // appear without operator input.
                        btnCategory_Click(this.btncategory_0, null);    //默认
                    }
                }
                else
                {
                    PosCommons.UI.TipsDialog.show("提示信息", message);
                    PosCommons.UI.TipsDialog.second = 5;
                    PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                }
            }
        }

        //品类选择
        private void btnCategory_Click(object sender, EventArgs e)
        {
            var button = (PosCommons.UI.SoundButton)sender;
            // tag holds the caption and txt holds the category code. Both must be non-empty, so a
            // blank button (one whose Text was cleared by category paging) does nothing.
            string tag = button.Text;
            string txt = (string)button.Tag;

            if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(txt))
            {
                //按钮切换选中和未选中
                var ordedBtns = panel_category.Controls.Cast<SimpleButton>().OrderBy(sb =>
                {
                    string tagg = sb.Name.Split('_')[1];
                    return int.Parse(tagg);
                });

                foreach (var nsb in ordedBtns)
                {
                    // Reset all category buttons to the normal color, then mark only the clicked
                    // one in light green.
                    nsb.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
                    nsb.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
                }
                button.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                button.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);

                string productStoreId = "";
                // Without a delivery command the store id is sent empty.
                if (sdcModel != null)
                {
                    productStoreId = sdcModel.PRODUCT_STORE_ID;
                }
                //商品列表
                interStr = "";
                // The network is checked again before every category query, with the same
                // reset-then-read order as on load.
                YzUrl();    //验证网络连接
                if (interStr != "网络正常")
                {
                    PosCommons.UI.TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                    PosCommons.UI.TipsDialog.second = 5;
                    PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                }
                else
                {
                    // Query values are concatenated without escaping; productTypeId is the
                    // category code taken from the button Tag.
                    string urlS = UrlNet.ToString() + "api/system/factory/delivery/selectProductList?productStoreId=" + productStoreId + "&factoryId=" + FactoryID + "&scaleId=" + scaleId + "&productTypeId=" + txt;
                    string result = MainProject.RestClient.getHttp(urlS);
                    JObject jo = (JObject)JsonConvert.DeserializeObject(result);
                    string code = jo["code"].ToString();
                    string message = jo["msg"].ToString();

                    if (code == "0")
                    {
                        List<JObject> jolist = JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
                        // Cleared before parsing, so an empty data array leaves no products and
                        // the else branch blanks the buttons.
                        proList.Clear();
                        if (jolist != null && jolist.Count > 0)
                        {
                            foreach (JObject list in jolist)
                            {
                                ProductModel pme = new ProductModel();
                                // Every item must contain all of these keys. The numeric fields go
                                // through Convert, which throws on non-numeric text, and an empty
                                // string leaves the model's default value.
                                if (!string.IsNullOrEmpty(list["prodcutId"].ToString()))
                                {
                                    pme.PRODUCT_ID = list["prodcutId"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["productName"].ToString()))
                                {
                                    pme.PRODUCT_NAME = list["productName"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["seqNum"].ToString()))
                                {
                                    pme.SEQNUM = Convert.ToInt32(list["seqNum"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["uomId"].ToString()))
                                {
                                    pme.PRIMARY_UNIT = list["uomId"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["uom"].ToString()))
                                {
                                    pme.UNIT_MEMO = list["uom"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["xsPrice"].ToString()))
                                {
                                    pme.SALE_PRICE = Convert.ToDecimal(list["xsPrice"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["wlPrice"].ToString()))
                                {
                                    pme.DELIVERY_PRICE = Convert.ToDecimal(list["wlPrice"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["tare"].ToString()))
                                {
                                    pme.TARE = Convert.ToDecimal(list["tare"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["packQuantity"].ToString()))
                                {
                                    pme.PACK_QUANTITY = Convert.ToInt32(list["packQuantity"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["packWeight"].ToString()))
                                {
                                    pme.PACK_WEIGHT = Convert.ToDecimal(list["packWeight"].ToString());
                                }
                                else
                                {
                                    // An empty packWeight is stored explicitly as 0.
                                    pme.PACK_WEIGHT = 0;
                                }
                                if (!string.IsNullOrEmpty(list["packType"].ToString()))
                                {
                                    pme.PACK_TYPE = list["packType"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["tareType"].ToString()))
                                {
                                    pme.TARE_TYPE = list["tareType"].ToString();
                                }
                                proList.Add(pme);
                            }
                            // Page count is rounded up. For example, 70 products give 70/34 = 2
                            // with remainder 2, so 3 pages, and page 3 shows 2 products.
                            pageNumber = 0;
                            currentPage = 1;
                            if (proList != null && proList.Count > 0)
                            {
                                int totalCount = proList.Count();
                                pageNumber = totalCount / pageSize;
                                if (proList.Count % pageSize > 0)
                                {
                                    pageNumber++;
                                }
                            }
                            productLoad(currentPage, pageSize);
                        }
                        else
                        {
                            // An empty result blanks every product button, so clicks on them find
                            // no product.
                            var ordedBtns1 = panel_productList.Controls.Cast<SimpleButton>().OrderBy(sb =>
                            {
                                string tag1 = sb.Name.Split('_')[1];
                                return int.Parse(tag1);
                            });
                            foreach (var nsb in ordedBtns1)
                            {
                                nsb.Text = string.Empty;
                                nsb.Tag = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        PosCommons.UI.TipsDialog.show("提示信息", message);
                        PosCommons.UI.TipsDialog.second = 5;
                        PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 接口网络验证开始
        /// </summary>
        public void YzUrl()
        {
            string r = UrlNet.ToString().Replace("https://", "");
            r = UrlNet.ToString().Replace("/", "");
            string[] oldurl = r.Split(':');
            string newurl = oldurl[1].ToString();
            string edirurl = newurl;
            // A ';' inside the host segment yields several hosts to ping.
            string[] urls = edirurl.Split(';');
            this.CheckServeStatus(urls);
        }
        public void CheckServeStatus(string[] urls)
        {
            int errCounts = 0;
            // The local connection is checked first, so no ping is sent when Windows reports no
            // connection. The ping result and error count are not read here; only interStr carries
            // the outcome.
            if (!LocalConnectionStatus())
            {
                interStr = "网络异常";
            }
            else
            {
                this.MyPing(urls, out errCounts);
            }
        }
        /// <summary>
        /// Returns true only when the API reports a connection and the flags include the modem or
        /// LAN bit; any other connection type counts as offline.
        /// </summary>
        private bool LocalConnectionStatus()
        {
            int ConnectionDescription = 0;
            bool isConnected = InternetGetConnectedState(ref ConnectionDescription, 0);
            if (!isConnected)
            {
                return false;
            }
            else
            {
                if ((ConnectionDescription & INTERNET_CONNECTION_MODEM) != 0)
                {
                    return true;
                }
                else if ((ConnectionDescription & INTERNET_CONNECTION_LAN) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Pings each host in turn; Send blocks the UI thread until a reply or timeout. interStr is
        /// overwritten on every pass, so it reflects only the last host, while errorCount counts
        /// all failures.
        /// </summary>
        public bool MyPing(string[] urls, out int errorCount)
        {
            bool success = true;
            Ping pingSender = new Ping();
            errorCount = 0;
            try
            {
                for (int i = 0; i < urls.Length; i++)
                {
                    PingReply reply = pingSender.Send(urls[i]);
                    if (reply.Status != IPStatus.Success)
                    {
                        success = false;
                        errorCount += 1;
                        interStr = "网络异常";
                    }
                    else
                    {
                        interStr = "网络正常";
                    }
                }
            }
            catch
            {
                success = false;
                errorCount = urls.Length;
            }
            return success;
        }
        // 接口网络验证结束

        //商品加载
        private void productLoad(int cPage, int pSize)
        {
            // Slice one page out of proList. For example, page 2 with size 34 skips 34 items and
            // takes up to 34.
            var list = proList.Skip((cPage - 1) * pSize).Take(pSize).ToList();
            var ordedBtn = panel_productList.Controls.Cast<SimpleButton>().OrderBy(sb =>
            {
                string tag = sb.Name.Split('_')[1];
                return int.Parse(tag);
            });

            // Clear all buttons first, so buttons beyond a short last page show nothing left over
            // from the previous page.
            foreach (var nsb in ordedBtn)
            {
                nsb.Text = string.Empty;
                nsb.Tag = string.Empty;
            }

            if (list != null && list.Count > 0)
            {
                foreach (var nsb in ordedBtn)
                {
                    // Button n shows item n-1 of the page. The designer numbers buttons down each
                    // column (1 to 6 in the first column, 31 to 34 in the fifth), so products fill
                    // top to bottom, then left to right.
                    var tag = Convert.ToInt32(nsb.Name.Split('_')[1]);
                    if (tag > list.Count())
                        continue;
                    nsb.Text = list[tag - 1].PRODUCT_NAME;
                    nsb.Tag = list[tag - 1].PRODUCT_ID;
                    currentPageNumber++;
                }
            }
        }

        //商品向上翻页
        private void btnProductUp_Click(object sender, EventArgs e)
        {
            // The page is loaded before the counter changes; both handlers stay within 1 to
            // pageNumber.
            if (currentPage > 1)
            {
                productLoad(currentPage - 1, pageSize);
                currentPage--;
            }
        }

        //商品向下翻页
        private void btnProductDown_Click(object sender, EventArgs e)
        {
            if (currentPage < pageNumber)
            {
                productLoad(currentPage + 1, pageSize);
                currentPage++;
            }
        }

        //商品首页
        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            productLoad(1, pageSize);
            currentPage = 1;
        }

        //商品尾页
        private void btnLastPage_Click(object sender, EventArgs e)
        {
            // Jumps to the page count from the last query; with an empty list this is 0.
            productLoad(pageNumber, pageSize);
            currentPage = pageNumber;
        }

        //商品选择
        private void btnProduct_Click(object sender, EventArgs e)//处理事件
        {
            try
            {
                // The Tag holds the PRODUCT_ID written by productLoad; blank buttons carry an
                // empty Tag.
                string productId = ((SimpleButton)sender).Tag.ToString();
                pm = proList.FirstOrDefault(p => p.PRODUCT_ID.Equals(productId));
                if (pm != null)
                {
                    // Setting DialogResult closes the modal dialog, and the caller then reads pm.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }

        //品类向上翻页
        private void btnCategoryUp_Click(object sender, EventArgs e)
        {
            // Going up always re-enables down. Every earlier page is full, so all four buttons are
            // refilled, Tag included.
            btnCategoryDown.Enabled = true;
            if (categoryList == null)
                return;
            int pageMax = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));//向上取整得到页数
            if (currentCategoryPage > 1)
            {
                currentCategoryPage--;
                for (int i = 0; i < cbuttons.Count; i++)
                {
                    // Paging only relabels the buttons; the highlight and the product list stay as
                    // they were until a category is clicked.
                    cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                    cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                }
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

        //品类向下翻页
        private void btnCategoryDown_Click(object sender, EventArgs e)
        {
            // For example, 10 categories give ceil(10/4) = 3 pages.
            btnCategoryUp.Enabled = true;
            if (categoryList == null)
                return;
            int pageMax = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));//向上取整得到页数
            if (currentCategoryPage < pageMax)
            {
                currentCategoryPage++;
                // Pages before the last one are full, so all four buttons are filled.
                if (currentCategoryPage < pageMax)
                {
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                        cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                    }
                }
                else
                {
                    btnCategoryDown.Enabled = false;
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        // On the last page only the remainder is filled. For 10 categories on page
                        // 3, 10 - 4*2 = 2, so buttons 0 and 1 are filled.
                        if (i < categoryList.Count - 4 * (currentCategoryPage - 1))
                        {
                            cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                            cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FL_CODE;
                        }
                        else
                        {
                            // Only Text is cleared and the old Tag remains, but the empty caption
                            // makes btnCategory_Click ignore the button.
                            cbuttons[i].Text = "";
                        }
                    }
                }
            }
            else
            {
                btnCategoryDown.Enabled = false;
            }
        }

        //清空搜索内容
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            // Clears only the search text; the product buttons keep the last result.
            textBox1.Text = "";
        }

        //输入参数
        private void textBox1_Click(object sender, EventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            if (textbox.Enabled)
            {
                // A shared keypad instance is prefilled with the current text. The search runs
                // only when the keypad closes with OK.
                NumForm numFrom = NumForm.getInstance();
                numFrom.StartPosition = FormStartPosition.CenterScreen;
                numFrom.textBox1.Text = textbox.Text.Trim();
                numFrom.ShowDialog();
                if (numFrom.DialogResult == DialogResult.OK)
                {
                    textBox1.Text = numFrom.textBox1.Text.Trim();
                    //搜索商品
                    string urlS = UrlNet.ToString() + "api/system/factory/delivery/selectProductList?productStoreId=" + sdcModel.PRODUCT_STORE_ID + "&factoryId=" + FactoryID + "&scaleId=" + scaleId + "&product=" + textBox1.Text;
                    string result = MainProject.RestClient.getHttp(urlS);
                    JObject jo = (JObject)JsonConvert.DeserializeObject(result);
                    string code = jo["code"].ToString();
                    string message = jo["msg"].ToString();

                    if (code == "0")
                    {
                        List<JObject> jolist = JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
                        proList.Clear();
                        if (jolist != null && jolist.Count > 0)
                        {
                            foreach (JObject list in jolist)
                            {
                                ProductModel pme = new ProductModel();
                                // This mapping reads fewer fields than the category path: packType
                                // and tareType are not set, and an empty packWeight keeps the
                                // model default.
                                if (!string.IsNullOrEmpty(list["prodcutId"].ToString()))
                                {
                                    pme.PRODUCT_ID = list["prodcutId"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["productName"].ToString()))
                                {
                                    pme.PRODUCT_NAME = list["productName"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["seqNum"].ToString()))
                                {
                                    pme.SEQNUM = Convert.ToInt32(list["seqNum"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["uomId"].ToString()))
                                {
                                    pme.PRIMARY_UNIT = list["uomId"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["uom"].ToString()))
                                {
                                    pme.UNIT_MEMO = list["uom"].ToString();
                                }
                                if (!string.IsNullOrEmpty(list["xsPrice"].ToString()))
                                {
                                    pme.SALE_PRICE = Convert.ToDecimal(list["xsPrice"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["wlPrice"].ToString()))
                                {
                                    pme.DELIVERY_PRICE = Convert.ToDecimal(list["wlPrice"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["tare"].ToString()))
                                {
                                    pme.TARE = Convert.ToDecimal(list["tare"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["packQuantity"].ToString()))
                                {
                                    pme.PACK_QUANTITY = Convert.ToInt32(list["packQuantity"].ToString());
                                }
                                if (!string.IsNullOrEmpty(list["packWeight"].ToString()))
                                {
                                    pme.PACK_WEIGHT = Convert.ToDecimal(list["packWeight"].ToString());
                                }
                                proList.Add(pme);
                            }
                            // Paging is recomputed exactly as for a category query, and the first
                            // page is shown.
                            pageNumber = 0;
                            currentPage = 1;
                            if (proList != null && proList.Count > 0)
                            {
                                int totalCount = proList.Count();
                                pageNumber = totalCount / pageSize;
                                if (proList.Count % pageSize > 0)
                                {
                                    pageNumber++;
                                }
                            }
                            productLoad(currentPage, pageSize);
                        }
                        else
                        {
                            var ordedBtns1 = panel_productList.Controls.Cast<SimpleButton>().OrderBy(sb =>
                            {
                                string tag1 = sb.Name.Split('_')[1];
                                return int.Parse(tag1);
                            });
                            foreach (var nsb in ordedBtns1)
                            {
                                nsb.Text = string.Empty;
                                nsb.Tag = string.Empty;
                            }
                            // Besides blanking the buttons, an empty search result shows a tip.
                            PosCommons.UI.TipsDialog.show("提示信息", "暂无当前商品！");
                            PosCommons.UI.TipsDialog.second = 5;
                            PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                        }
                    }
                    else
                    {
                        PosCommons.UI.TipsDialog.show("提示信息", message);
                        PosCommons.UI.TipsDialog.second = 5;
                        PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                    }
                }
            }
        }
    }
}
