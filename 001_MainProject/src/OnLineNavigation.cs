/*
 * Runs the online delivery start screen. On load it fills the header labels from the logged-in
 * user, the ini settings and the newest DIS_VERSION row, and connects the controller at
 * AttrClass.controllerIp if it is not yet open. A timer keeps the clock label current. Both
 * delivery buttons show the splash wait form and hand this form and the configured url to
 * ManualDistribute.dll; the automatic path first collects a plan from OnLinePlanForm. CloseMessage
 * later closes that wait form. Clicking the version label runs the update chain: getOutMessage,
 * then getXmlUrl, then the download, file swap and process exit in DownFile.
 */
using DevExpress.XtraEditors;

using DevExpress.XtraSplashScreen;
using MES.WMS.Common.SPMES_PTL_API;
using NLog;
using PosCommons;
using PosCommons.Card;
using PosCommons.Database;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Module;
using PosCommons.Moudule.DLL;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using ManualDistribute;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace MainProject
{
    public partial class OnLineNavigation : Form
    {
        Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set to "success" only after DownFile has swapped in the new update list.
        /// </summary>
        string resultCoupon = string.Empty;
        #region INIT
        public OnLineNavigation()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Returns CUR_VERSION from the most recently updated DIS_VERSION row. It returns an empty
        /// string when the table has no rows or that column is null or empty, and the load handler
        /// treats an empty result as "keep the designer text".
        /// </summary>
        internal static string getDistributionVersion()
        {
            string version = "";
            DataBase db = new DataBase();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" SELECT TOP 1 * FROM DIS_VERSION ORDER BY UPDATE_TIME DESC ");
            List<DisVersion> list = db.GetDataSql<DisVersion>(sbSql.ToString(), null);
            if (list != null && list.Count > 0)
            {
                if (!String.IsNullOrEmpty(list[0].CUR_VERSION))
                {
                    version = list[0].CUR_VERSION;
                }
            }
            return version;
        }
        #endregion

        #region BUTTON EVENT
        /// <summary>
        /// 返回按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // The login form is shown modally while this form is hidden, so Close and Dispose run
            // only after the login dialog has been dismissed.
            OnLineLogin login = new OnLineLogin();
            this.Hide();
            login.ShowDialog();
            Close();
            this.Dispose();
        }
        #endregion

        private void OnLineNavigation_Load(object sender, EventArgs e)
        {
            try
            {
                // 门店编码-门店名称
                lable_storeID.Text = UserLoginModel.PRODUCT_STORE_ID + "-" + UserLoginModel.STORE_NAME;
                // 秤号
                string scaleNumber = UtilCommons.iniReadValue("System", "scaleId") + "号秤";
                label_scaleNumber.Text = scaleNumber;
                //登录名
                label_userName.Text = UserLoginModel.NAME;
                // Only the four codes 80, SMALL, BIG and 0 are mapped. Any other non-empty value
                // leaves label2 at its designer text, and an empty value shows the "not set"
                // message.
                string printStyle = OperateIniFile.ReadIniData("System", "PSprintStyle", "", ".\\pos.ini");
                if (printStyle != "")
                {
                    if (printStyle.ToString().Equals("80"))
                    {
                        this.label2.Text = "80热敏纸";
                    }
                    else if (printStyle.ToString().Equals("SMALL"))
                    {
                        this.label2.Text = "上海打印纸";
                    }
                    else if (printStyle.ToString().Equals("BIG"))
                    {
                        this.label2.Text = "三联打印纸";
                    }
                    else if (printStyle.ToString().Equals("0"))
                    {
                        this.label2.Text = "不打印";
                    }
                }
                else
                {
                    this.label2.Text = "未设置打印纸张类型";
                }
                LogHelpler.WriteLog("Navigation_Load controllIp" + AttrClass.controllerIp);
                // The connection is attempted only when an IP is configured and
                // AttrClass.isNotOpen is still true, on port 6020. Clearing the flag on success
                // stops later loads from reconnecting; on failure the flag stays set, so the next
                // load tries again.
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    if (AttrClass.isNotOpen)
                    {
                        LogHelpler.WriteLog("Navigation_Load 正在打开控制器----");
                        if (MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Connect(AttrClass.controllerIp, 6020))
                        {
                            AttrClass.isNotOpen = false;
                        }
                        else
                        {
                            LogHelpler.WriteLog("Navigation_Load 分拣控制器打开失败");
                        }
                    }
                }
                string version = getDistributionVersion();
                // An empty version leaves the designer placeholder text in the label.
                if (version != "")
                {
                    label_pos_version.Text = version;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the label setup, the ini reads, the controller connect or the
                // database query ends the load here with a message box. Labels set before the
                // failure keep their new text.
                MessageUtil.ShowMessageBox(ex.Message, "信息提示", MsgBoxType.OK, 5);
            }
        }
        /// <summary>
        /// 器件时间计时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The designer does not set an Interval, so the WinForms default applies. "dddd"
            // appends the full weekday name in the current culture.
            label_time.Text = DateTime.Now.ToString() + " " + DateTime.Now.ToString("dddd");
        }

        private void Navigation_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Closes the splash wait form opened by the delivery buttons, then hides and closes this
        /// form.
        /// </summary>
        public void CloseMessage()
        {
            ssm.CloseWaitForm();
            this.Hide();
            Close();
        }

        private void btnManualDelivery_Click(object sender, EventArgs e)
        {
            object errMes = null;
            // The wait form is closed here only on an exception; on success it stays open until
            // CloseMessage is called.
            ssm.ShowWaitForm();

            try
            {
                // Passes this form, the url from Program.cfg and the store label text to
                // OnLineProductOrderShow in the external DLL.
                DllInvoke.Invoke("ManualDistribute.dll", "ManualDistribute.Run", "OnLineProductOrderShow", new object[] { this, Program.cfg["url"].ToString(), lable_storeID.Text }, out errMes);
            }
            catch (Exception ex)
            {
                ssm.CloseWaitForm();
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }

        private void btnAutoDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                OnLinePlanForm plan = new OnLinePlanForm();
                plan.ShowIcon = false;
                plan.ShowInTaskbar = false;
                plan.StartPosition = FormStartPosition.CenterParent;
                // The DLL is invoked only when the plan dialog returns OK, and it receives the
                // plan's dpm and pdpm values. Cancelling skips the wait form and does nothing
                // further.
                if (DialogResult.OK == plan.ShowDialog())
                {
                    ssm.ShowWaitForm();
                    object errMes = null;
                    DllInvoke.Invoke("ManualDistribute.dll", "ManualDistribute.Run", "AutoDeliveryShow3", new object[] { this, plan.dpm, plan.pdpm, Program.cfg["url"].ToString() }, out errMes);
                }
            }
            catch (Exception ex)
            {
                ssm.CloseWaitForm();
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }

        private void versionUp_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要版本更新吗?", "提示信息", MessageBoxButton.OKCancel, 0))
            {
                DownFile();
            }
        }

        private void DownFile()
        {
            try
            {
                // A result of "500" means getOutMessage failed and has already shown an alert, so
                // the update stops without creating the AutoUpdate folder.
                string url = getOutMessage();
                if (url == "500") { return; }
                string path = Application.StartupPath + "\\AutoUpdate";
                Directory.CreateDirectory(path);

                List<downFile> downloadList = new List<downFile>();
                // Only a non-empty response adds the list download. Before that download,
                // getXmlUrl points the local UpdateList.xml at the POS base.
                if ((url ?? string.Empty).Length > 0)
                {
                    string POS = "http://updates.example:81/DistributionUpdate/";
                    getXmlUrl(POS);
                    downloadList.Add(new downFile() {
                        serverFileUrl = POS + "OldUpdateList.xml",
                        localFileUrl = Application.StartupPath + "\\AutoUpdate\\UpdateList.xml"
                    });
                }
               
                foreach (downFile item in downloadList)
                {
                    long fileSize = 0;
                    WebRequest webRequest = WebRequest.Create(item.serverFileUrl);
                    webRequest.Timeout = 60 * 1000;
                    using (WebResponse webResponse = webRequest.GetResponse())
                    using (Stream responseStream = webResponse.GetResponseStream())
                    using (StreamReader srStream = new StreamReader(responseStream))
                    {
                        fileSize = webResponse.ContentLength;
                        responseStream.ReadTimeout = 60 * 1000;
                        byte[] fileBytes;
                        // A negative ContentLength means the size is unknown, so the whole body is
                        // copied through a MemoryStream. fileSize is then zeroed so the read loop
                        // below is skipped.
                        if (fileSize < 0)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                responseStream.CopyTo(ms);
                                fileBytes = ms.ToArray();
                            }
                            fileSize = 0;
                        }
                        else
                        {
                            fileBytes = new byte[fileSize];
                        }
                        int allByte = fileBytes.Length;
                        int startByte = 0;
                        // This loop fills the preallocated array. For example, with ContentLength
                        // 3000, a first read of 1200 leaves startByte 1200 and allByte 1800, and a
                        // second read of 1800 leaves allByte 0. The next read asks for 0 bytes and
                        // returns 0, which breaks the loop. Application.DoEvents keeps the UI
                        // pumping during the download.
                        while (fileSize > 0)
                        {
                            Application.DoEvents();
                            int downByte = responseStream.Read(fileBytes, startByte, allByte);
                            if (downByte == 0) { break; }
                            startByte += downByte;
                            allByte -= downByte;
                        }

                        using (FileStream savefs = new FileStream(item.localFileUrl, FileMode.Create, FileAccess.Write))
                        {
                            savefs.Write(fileBytes, 0, fileBytes.Length);
                            responseStream.Close();
                            srStream.Close();
                            savefs.Close();
                        }
                    }
                }

                //拿到所有最新程序的下载文件

                string currfilePath = Application.StartupPath + "\\UpdateList.xml";
                string tempfilePath = Application.StartupPath + "\\AutoUpdate\\UpdateList.xml";

                if (File.Exists(tempfilePath))
                {
                    FileInfo Finfor = new FileInfo(currfilePath);
                    FileInfo tempInfo = new FileInfo(tempfilePath);
                    // The old list is deleted first because CopyTo without an overwrite flag
                    // throws if the target exists. The whole AutoUpdate folder is then removed.
                    Finfor.Delete();
                    tempInfo.CopyTo(currfilePath);
                    Directory.Delete(path, true);
                    resultCoupon = "success";
                    // Runs on the UI thread. It shows the success alert, stops the card
                    // connection, and then ends the process through Application.Exit and
                    // Environment.Exit(0).
                    Invoke(new Action(() =>
                    {
                        Alert("更新成功，即将关闭在线配送程序,请重新登录！", Form_Alert.enmType.Success);
                        PosCommons.Card.CardOperation.StopConn();
                        Application.Exit();
                        Environment.Exit(0);
                        Close();
                    }));
                }
                else
                {
                    Alert("无法完成文件替换，因为文件路径不匹配！", Form_Alert.enmType.Error);

                }
            }
            catch (Exception error)
            {
                // Any download, file or folder error lands here, is logged with its inner
                // exception, and is reported as a generic failure alert.
                logger.Error("DownFile:" + error.Message + "获取导致当前异常的示例：" + error.InnerException);
                Alert("更新失败，请联系管理员！", Form_Alert.enmType.Error);
            }
        }

        public void getXmlUrl(string updateList)
        {
            try
            {

                XmlDocument xmlDoc = new XmlDocument();
                // Setting XmlResolver to null stops the load from resolving external resources
                // referenced by the file.
                xmlDoc.XmlResolver = null;
                //strat the xml
                xmlDoc.Load(Application.StartupPath + "\\UpdateList.xml");
                //如果需要修改XML文件，引入System.Xml
                //获取根节点
                XmlNodeList updateTime = xmlDoc.SelectNodes("//Updater");
                foreach (XmlNode updateTimes in updateTime)
                {
                    foreach (XmlElement info in updateTimes)
                    {
                        // The "//Url" path searches the whole document, so every pass sees the
                        // first Url element. The file is saved only when its text differs from
                        // updateList, so after the first replacement later passes find a match and
                        // do not save again.
                        XmlElement value = updateTimes.SelectSingleNode("//Url") as XmlElement;
                        if (value.InnerText != updateList)
                        {
                            XmlElement newNode = xmlDoc.CreateElement("Url");
                            newNode.InnerText = updateList;
                            value.ParentNode.ReplaceChild(newNode, value);
                            xmlDoc.Save(Application.StartupPath + "\\UpdateList.xml");
                        }
                    }
                }




            }
            catch (Exception error)
            {
                // Errors are only logged, so DownFile goes on with the download even if the Url
                // could not be rewritten.
                logger.Error("更新版本getXmlUrl:" + error.Message + "获取导致当前异常的示例：" + error.InnerException);
            }
        }

        private string getOutMessage()
        {
            string OutMessage = string.Empty;
            try
            {
                //以下方法获取外网IP信息页面的源码
                WebClient Client = new WebClient();
                Client.Credentials = CredentialCache.DefaultCredentials;
                Client.Headers.Set("User-Agent", "Microsoft Internet Explorer");
                Client.Encoding = Encoding.Default;  //注意网页编码
                // Posts an empty body and returns the response text decoded with the system
                // default encoding. DownFile only checks whether this text is "500" or empty.
                OutMessage = Client.UploadString("http://whois.pconline.com.cn/ip.jsp", ""); //不强制转码

            }
            catch (Exception ex)
            {
                logger.Error("获取本地所属运营商失败:" + ex.Message + "获取导致当前异常的示例：" + ex.InnerException);
                // "500" is the sentinel that DownFile checks to stop the update; the alert is
                // shown here, so the caller shows nothing more.
                OutMessage = "500";
                Alert("更新版本失败，请检查网络！", Form_Alert.enmType.Error);
                return OutMessage;
            }
            return OutMessage;
        }
        public void Alert(string msg, Form_Alert.enmType type)
        {
            // Each call creates a new Form_Alert, which then displays the message with the given
            // type.
            Form_Alert frm = new Form_Alert();
            frm.showAlert(msg, type);
        }

        /// <summary>
        /// Pairs a server URL with the local path its bytes are written to; DownFile builds one
        /// entry per file to fetch.
        /// </summary>
        public class downFile
        {
            public string serverFileUrl { get; set; }
            public string localFileUrl { get; set; }
        }
    }
}
