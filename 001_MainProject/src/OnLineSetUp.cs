/*
 * Keeps a weighing station's settings in pos.ini in the working directory, under the System
 * section. On load, the form reads the saved text values and fills the option lists: three from
 * server dictionary endpoints, one fixed list, and two from locally installed printers. Only after
 * the lists are filled does it restore the saved selections. The on-screen keypad types into the
 * focused box through SendKeys, while textIndex remembers the last clicked box so Clear knows
 * which one to blank. Confirm checks the required fields, then writes each key one by one,
 * converting the gram tolerance to a value divided by 1000.
 */
using MES.WMS.Common;
using Newtonsoft.Json;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MainProject
{
    /// <summary>
    /// Touch-screen form with no border; each numeric text box sets textIndex on click, and the
    /// keypad buttons never take focus, so typing stays in the chosen box.
    /// </summary>
    public class OnLineSetUp : Form
    {
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.TextEdit scaleId;
        private DevExpress.XtraEditors.TextEdit factoryId;
        private DevExpress.XtraEditors.SimpleButton btnLogin;
        private DevExpress.XtraEditors.SimpleButton btn_3;
        private DevExpress.XtraEditors.SimpleButton btn_2;
        private DevExpress.XtraEditors.SimpleButton btn_0;
        private DevExpress.XtraEditors.SimpleButton btn_1;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btn_6;
        private DevExpress.XtraEditors.SimpleButton btn_5;
        private DevExpress.XtraEditors.SimpleButton btn_4;
        private DevExpress.XtraEditors.SimpleButton btn_7;
        private DevExpress.XtraEditors.SimpleButton btn_8;
        private DevExpress.XtraEditors.SimpleButton btn_9;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.ComboBox comboBox4;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.TextEdit Maxtime;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.TextEdit WcWeight;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox TbBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox PriderItrmBox;
        private System.Windows.Forms.Label label10;

        [DllImport("kernel32")]

        private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// Win32 call that writes the value under key in section of the given INI file; every save
        /// in this form goes through IniWrite to reach it.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 0 means no box clicked yet; 1 factoryId, 2 scaleId, 3 Maxtime, 4 WcWeight, set by the
        /// Click handlers and read only by btnClear_Click.
        /// </summary>
        int textIndex = 0;//text框标识
        private System.ComponentModel.IContainer components = null;

        public OnLineSetUp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides this form and shows the login form modally; only after that dialog returns does
        /// this form close and dispose, so it stays alive but invisible in the meantime.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            OnLineLogin onLineLogin = new OnLineLogin();
            this.Hide();
            onLineLogin.ShowDialog();
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Sends the button caption (a single digit) as a keystroke to whichever control has focus;
        /// this works because every keypad button has AllowFocus = false.
        /// </summary>
        private void number_Click(object sender, EventArgs e)
        {
            SendKeys.Send(((DevExpress.XtraEditors.SimpleButton)sender).Text);
        }

        //清除
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the box recorded by textIndex, which is the last one clicked, not necessarily
            // the focused one; with textIndex 0 nothing is cleared.
            switch (textIndex)
            {
                case 1:
                    factoryId.Text = "";
                    break;
                case 2:
                    scaleId.Text = "";
                    break;
                case 3:
                    Maxtime.Text = "";
                    break;
                case 4:
                    WcWeight.Text = "";
                    break;
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Sends a backspace keystroke to the focused box, so Maxtime_KeyPress also sees it and
            // lets it through.
            SendKeys.Send("{BACKSPACE}");
        }

        /// <summary>
        /// The checks run in screen order, and the first empty field shows a warning and returns
        /// before anything is written. Writing then happens key by key, so a conversion failure
        /// midway leaves the earlier keys already saved in pos.ini.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(factoryId.Text))
                {
                    MessageUtil.ShowMessageBox("请输入配送中心.", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (string.IsNullOrEmpty(scaleId.Text))
                {
                    MessageUtil.ShowMessageBox("请输入秤号.", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (string.IsNullOrEmpty(Maxtime.Text))
                {
                    MessageUtil.ShowMessageBox("请输入查询时间.", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (comboBox1.SelectedValue == null)
                {
                    MessageUtil.ShowMessageBox("请选择秤台型号", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (comboBox2.SelectedValue == null)
                {
                    MessageUtil.ShowMessageBox("请选择工作模式", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (comboBox3.SelectedValue == null)
                {
                    MessageUtil.ShowMessageBox("请选择打印格式", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }
                if (string.IsNullOrEmpty(WcWeight.Text))
                {
                    MessageUtil.ShowMessageBox("请输入误差范围.", "信息提示", MsgBoxType.MB_ICONWARNING, 5);
                    return;
                }

                // The bound values become the strings stored in the INI; comboBox4 values are "1"
                // or "2" from SingleChoose.
                string PScomboBox1 = this.comboBox1.SelectedValue.ToString();
                string PScomboBox2 = this.comboBox2.SelectedValue.ToString();
                string PScomboBox3 = this.comboBox3.SelectedValue.ToString();
                string PScomboBox4 = this.comboBox4.SelectedValue.ToString();

                //存在局部更新配置文件pos.ini
                if (!string.IsNullOrEmpty(factoryId.Text))
                {
                    IniWrite("System", "marketid", factoryId.Text, @".\pos.ini");
                }
                if (!string.IsNullOrEmpty(scaleId.Text))
                {
                    IniWrite("System", "scaleId", scaleId.Text, @".\pos.ini");
                }
                if (!string.IsNullOrEmpty(Maxtime.Text))
                {
                    // Round-tripping through Int32 normalises the text, e.g. "030" is stored as
                    // "30"; a non-numeric entry throws FormatException and drops into the catch
                    // below.
                    string queryTime = Convert.ToInt32(Maxtime.Text).ToString();
                    IniWrite("System", "maxDiffTime", queryTime, @".\pos.ini");
                }
                if (!string.IsNullOrEmpty(WcWeight.Text))
                {
                    // Grams become the stored value by dividing by 1000, e.g. "500" gives 0.5 and
                    // "25" gives 0.025. The decimal is written with the current culture's
                    // separator, which the Load conversion reads back the same way.
                    string wcWeight = Convert.ToDecimal(Convert.ToDecimal(Convert.ToInt32(WcWeight.Text)) / 1000).ToString();
                    IniWrite("System", "maxWcWeight", wcWeight, @".\pos.ini");
                }
                // An empty value skips the write, so the INI keeps whatever it held before for
                // that key.
                if (PScomboBox1 != "")
                {
                    IniWrite("System", "PSscaleType", PScomboBox1, @".\pos.ini");
                }
                if (PScomboBox2 != "")
                {
                    IniWrite("System", "PSworkMode", PScomboBox2, @".\pos.ini");
                }
                if (PScomboBox3 != "")
                {
                    IniWrite("System", "PSprintStyle", PScomboBox3, @".\pos.ini");
                }
                if (PScomboBox4 != "")
                {
                    IniWrite("System", "PSsingleChoose", PScomboBox4, @".\pos.ini");
                }
                // Text is the shown item, either a printer name or the first "不打印" entry, and that
                // text is what Load later matches against the list; an unselected box has empty
                // Text, so the saved name is left unchanged.
                if (TbBox.Text.ToString() != "")//标签打印机
                {
                    IniWrite("System", "TbName", TbBox.Text.Trim(), @".\pos.ini");
                }
                if (PriderItrmBox.Text.ToString() != "")//小票打印机
                {
                    IniWrite("System", "PSprintName", PriderItrmBox.Text.Trim(), @".\pos.ini");
                }

                MessageUtil.ShowMessageBox("配置成功.", "信息提示", MsgBoxType.MB_ICONWARNING, 30);
            }
            catch (Exception ex)
            {
                // Catches conversion errors from Maxtime or WcWeight among others and shows the
                // exception message; keys written before the failure are not rolled back.
                MessageUtil.ShowMessageBox(ex.Message, "信息提示", MsgBoxType.MB_ICONWARNING, 5);
            }
        }

        #region  写配置文件
        /// <summary>
        /// 写INI文件
        /// </summary>
        /// <param name="section">要写入的段落名称</param>
        /// <param name="key">要写入的键</param>
        /// <param name="value">内容</param>
        /// <param name="path">Ini文件名</param>
        public void IniWrite(string section, string key, string value, string path)
        {
            // The API's return value is discarded, so a failed write is never surfaced to the
            // caller.
            WritePrivateProfileString(section, key, value, path);
        }

        #endregion

        /// <summary>
        /// Order matters: text values first, then the four lists are bound, then saved selections
        /// are applied. Setting SelectedValue before a list has its DataSource and ValueMember
        /// would not select anything.
        /// </summary>
        private void OnLineSetUp_Load(object sender, EventArgs e)
        {
            try
            {
                //配送中心
                string marketid = OperateIniFile.ReadIniData("System", "marketid", "", @".\pos.ini");
                factoryId.Text = marketid;
                //秤号
                string scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", @".\pos.ini");
                this.scaleId.Text = scaleId;
                //查询时间
                string maxDiffTime = OperateIniFile.ReadIniData("System", "maxDiffTime", "", @".\pos.ini");
                Maxtime.Text = maxDiffTime;
                //误差范围
                string maxWcWeight = OperateIniFile.ReadIniData("System", "maxWcWeight", "", @".\pos.ini");
                // With no saved tolerance, writes the default 0.5 and shows 500 grams;
                // 0.5.ToString() uses the current culture's decimal separator.
                if (maxWcWeight == "")
                {
                    IniWrite("System", "maxWcWeight", 0.5.ToString(), @".\pos.ini");
                    WcWeight.Text = "500";
                }
                else
                {
                    // Reverses the save conversion: "0.5" × 1000 = 500. Convert.ToInt32 rounds
                    // half to even, so a stored 0.0125 shows as 12, not 13.
                    try
                    {
                        maxWcWeight = Convert.ToInt32(Convert.ToDecimal(maxWcWeight) * 1000).ToString();
                        WcWeight.Text = maxWcWeight;
                    }
                    catch (Exception)
                    {
                        WcWeight.Text = "";
                    }
                }
                //初始化秤台型号.
                ScaleType();
                //初始化工作模式
                WorkMode();
                //初始化打印格式
                PrintStyle();
                //初始化配送选择
                SingleChoose();

                var initPScomboBox1 = OperateIniFile.ReadIniData("System", "PSscaleType", "", @".\pos.ini");//读取秤台型号
                var initPScomboBox2 = OperateIniFile.ReadIniData("System", "PSworkMode", "", @".\pos.ini");//读取工作模式
                var initPScomboBox3 = OperateIniFile.ReadIniData("System", "PSprintStyle", "", @".\pos.ini");//读取打印格式
                var initPScomboBox4 = OperateIniFile.ReadIniData("System", "PSsingleChoose", "", @".\pos.ini");//读取配送选择
                // An empty saved value leaves the list at its default first item after binding.
                if (initPScomboBox1 != "")
                {
                    comboBox1.SelectedValue = initPScomboBox1;
                }
                if (initPScomboBox2 != "")
                {
                    comboBox2.SelectedValue = initPScomboBox2;
                }
                if (initPScomboBox3 != "")
                {
                    comboBox3.SelectedValue = initPScomboBox3;
                }
                if (initPScomboBox4 != "")
                {
                    comboBox4.SelectedValue = initPScomboBox4;
                }


                //初始化打印机列表，在这里简单处理了一下。

                InitprinterTbBox();   //加载标签打印机
                // Both printer lists are rebuilt from scratch before the saved printer names are
                // matched against them.
                InitprinterItemBox(); //加载小票打印机 
                //标签打印机
                var initTbName = OperateIniFile.ReadIniData("System", "TbName", "", @".\pos.ini");

                if (initTbName != "")
                {
                    // The list is filled through Items, not a DataSource. The loop below is what
                    // picks the saved printer, by matching display text, and setting Text on a
                    // DropDownList selects the item with that text. If the printer is no longer
                    // installed, nothing matches and the box stays unselected.
                    TbBox.SelectedValue = initTbName;//Load默认值 

                    for (int i = 0; i < TbBox.Items.Count; i++)
                    {
                        if (initTbName == TbBox.GetItemText(TbBox.Items[i]))
                        {

                            this.TbBox.Text = this.TbBox.GetItemText(TbBox.Items[i]);
                        }
                    }
                }
                //小票打印机
                var initPriderItrm = OperateIniFile.ReadIniData("System", "PSprintName", "", @".\pos.ini");
                if (initPriderItrm != "")
                {
                    // Same restore as the label printer: the saved receipt printer name is
                    // selected only if an item with exactly that text exists.
                    PriderItrmBox.SelectedValue = initPriderItrm;//Load默认值           

                    for (int i = 0; i < PriderItrmBox.Items.Count; i++)
                    {
                        if (initPriderItrm == PriderItrmBox.GetItemText(PriderItrmBox.Items[i]))
                        {

                            this.PriderItrmBox.Text = this.PriderItrmBox.GetItemText(PriderItrmBox.Items[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached by failures in the INI reads, since the tolerance conversion and the
                // dictionary loaders catch their own errors. Shows the network tip with a
                // five-step countdown and its timer enabled, and skips every later restore step.
                TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
                return;
            }
        }

        #region 获取本地打印机列表
        /// <summary>
        /// The "不打印" entry is added after GetLocalPrinters succeeds, so if that call throws, the
        /// box is left completely empty; the exception is swallowed.
        /// </summary>
        private void InitprinterTbBox()
        {
            try
            {
                TbBox.Items.Clear();//清除TbBox下面的Items.
                List<string> printers = null;
                printers = new List<string>(LocalPrinter.GetLocalPrinters());
                TbBox.Items.Add("不打印");
                foreach (string printer in printers)
                {
                    TbBox.Items.Add(printer);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Builds the receipt printer list independently, with its own printer query, "不打印" first
        /// and the same empty-on-failure behaviour.
        /// </summary>
        private void InitprinterItemBox()
        {
            try
            {
                PriderItrmBox.Items.Clear();//清除PriderItrmBox下面的Items.
                List<string> printers = null;
                printers = new List<string>(LocalPrinter.GetLocalPrinters());
                PriderItrmBox.Items.Add("不打印");
                foreach (string printer in printers)
                {
                    PriderItrmBox.Items.Add(printer);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion


        ///<summary>
        /// 秤台型号
        /// </summary>
        public class ScaleTypeModel
        {
            /// <summary>
            /// dictLabel is shown in the box and dictValue is what gets saved; Json.NET matches
            /// these names to the JSON keys case-insensitively.
            /// </summary>
            public string dictLabel { get; set; }//列标
            public string dictValue { get; set; }//列值
        }


        /// <summary>
        /// 工作模式
        /// </summary>
        public class WorkModemodel
        {
            public string dictLabel { get; set; }//列标
            public string dictValue { get; set; }//列值
        }

        /// <summary>
        /// 打印格式
        /// </summary>
        public class PrintStyleType
        {
            public string dictLabel { get; set; }//列标
            public string dictValue { get; set; }//列值
        }
        /// <summary>
        /// 秤台型号
        /// </summary>
        private void ScaleType()
        {
            try
            {
                // The configured base url is concatenated directly, so it must end with a slash
                // for the path to join correctly.
                var weburl = Program.cfg["url"].ToString() + "api/system/dict/data/type?dictType=scale_type";
                var result = RestClient.getHttp(weburl);
                List<ScaleTypeModel> list3 = JsonConvert.DeserializeObject<List<ScaleTypeModel>>(result);
                // Sorts dictValue as strings, not numbers, so "10" comes before "2".
                list3 = list3.OrderBy(payItmIndex => payItmIndex.dictValue).ToList();
                comboBox1.DataSource = list3;
                comboBox1.DisplayMember = "dictLabel";
                comboBox1.ValueMember = "dictValue";
            }
            catch (Exception ex)
            {
                // On any failure the box stays unbound, SelectedValue is null, and Confirm then
                // refuses to save with the "please select" warning.
                TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
                return;
            }
        }
        /// <summary>
        /// 工作模式
        /// </summary>
        private void WorkMode()
        {
            try
            {
                var weburl = Program.cfg["url"].ToString() + "api/system/dict/data/type?dictType=work_mode";
                var result = RestClient.getHttp(weburl);
                List<WorkModemodel> list3 = JsonConvert.DeserializeObject<List<WorkModemodel>>(result);
                // Same string ordering as the scale list; a failed request leaves comboBox2
                // unbound and blocks saving.
                list3 = list3.OrderBy(payItmIndex => payItmIndex.dictValue).ToList();
                comboBox2.DataSource = list3;
                comboBox2.DisplayMember = "dictLabel";
                comboBox2.ValueMember = "dictValue";
            }
            catch (Exception ex)
            {
                TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
                return;
            }
        }
        /// <summary>
        /// 打印格式
        /// </summary>
        private void PrintStyle()
        {
            try
            {
                List<PrintStyleType> list4 = new List<PrintStyleType>();
                var weburl = Program.cfg["url"].ToString() + "api/system/dict/data/type?dictType=print_style";
                var result = RestClient.getHttp(weburl);
                List<PrintStyleType> list3 = JsonConvert.DeserializeObject<List<PrintStyleType>>(result);
                list3 = list3.OrderBy(payItmIndex => payItmIndex.dictValue).ToList();
                // Appends a local "不打印" option with value "0" after sorting, so it is always last
                // and exists whatever the server returns.
                PrintStyleType ps = new PrintStyleType();
                ps.dictValue = "0";
                ps.dictLabel = "不打印";
                list3.Add(ps);
                comboBox3.DataSource = list3;
                comboBox3.DisplayMember = "dictLabel";
                comboBox3.ValueMember = "dictValue";
            }
            catch (Exception ex)
            {
                // A failed or non-list response (a "null" body makes OrderBy throw) leaves
                // comboBox3 unbound.
                TipsDialog.show("提示信息", "网络异常，请稍后再试！");
                TipsDialog.second = 5;
                TipsDialog.dialog.timer1.Enabled = true;
                return;
            }
        }

        /// <summary>
        /// 配送选择
        /// </summary>
        public class SingleChooseModel
        {
            public string SingleChooseText { get; set; }
            public string SingleChooseValue { get; set; }
        }

        /// <summary>
        /// 配送选择
        /// </summary>
        public void SingleChoose()
        {
            // Fixed choices, single scale "1" and double scale "2", built locally, so this list is
            // available even when the server dictionary calls fail.
            List<SingleChooseModel> list = new List<SingleChooseModel>() { new SingleChooseModel() { SingleChooseText = "单秤", SingleChooseValue = "1" }, new SingleChooseModel() { SingleChooseText = "双秤", SingleChooseValue = "2" } };
            comboBox4.DataSource = list;
            comboBox4.DisplayMember = "SingleChooseText";
            comboBox4.ValueMember = "SingleChooseValue";
        }

        private void factoryId_Click(object sender, EventArgs e)
        {
            // Each text box click records its index for btnClear_Click.
            textIndex = 1;
        }

        private void scaleId_Click(object sender, EventArgs e)
        {
            textIndex = 2;
        }

        private void Maxtime_Click(object sender, EventArgs e)
        {
            textIndex = 3;
        }

        private void Maxtime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Rejects '.', and once three characters are present rejects everything except
            // backspace, so at most three characters fit. This also applies to keypad digits,
            // since SendKeys raises KeyPress. Other non-digits pass here, and the Convert.ToInt32
            // on save is what rejects them.
            if (e.KeyChar == '.'
                || ((this.Maxtime.Text.Length == 3) && (e.KeyChar != '\b')))//输入验证
            {
                e.Handled = true;
            }
        }

        private void WcWeight_Click(object sender, EventArgs e)
        {
            textIndex = 4;
        }

        /// <summary>
        /// Disposes the designer component container, if any, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: wires the Click, KeyPress and Load handlers, caps factoryId at 10
        /// characters and scaleId at 8, and makes every combo box a DropDownList so only listed
        /// items can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.scaleId = new DevExpress.XtraEditors.TextEdit();
            this.factoryId = new DevExpress.XtraEditors.TextEdit();
            this.btnLogin = new DevExpress.XtraEditors.SimpleButton();
            this.btn_3 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_2 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_0 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btn_6 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_5 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_4 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_7 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_8 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_9 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Maxtime = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.WcWeight = new DevExpress.XtraEditors.TextEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.TbBox = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.PriderItrmBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.scaleId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.factoryId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Maxtime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WcWeight.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(429, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 46);
            this.label1.TabIndex = 114;
            this.label1.Text = "基础配置";
            // 
            // btnClose
            // 
            this.btnClose.AllowFocus = false;
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClose.Appearance.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btnClose.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnClose.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnClose.Appearance.Options.UseBackColor = true;
            this.btnClose.Appearance.Options.UseFont = true;
            this.btnClose.Appearance.Options.UseForeColor = true;
            this.btnClose.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnClose.Location = new System.Drawing.Point(854, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(108, 61);
            this.btnClose.TabIndex = 113;
            this.btnClose.Text = "返回";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(46, 262);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 30);
            this.label2.TabIndex = 135;
            this.label2.Text = "秤台型号：";
            // 
            // scaleId
            // 
            this.scaleId.EditValue = "";
            this.scaleId.Location = new System.Drawing.Point(175, 205);
            this.scaleId.Name = "scaleId";
            this.scaleId.Properties.Appearance.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold);
            this.scaleId.Properties.Appearance.Options.UseFont = true;
            this.scaleId.Properties.AutoHeight = false;
            this.scaleId.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.scaleId.Properties.MaxLength = 8;
            this.scaleId.Size = new System.Drawing.Size(260, 35);
            this.scaleId.TabIndex = 116;
            this.scaleId.Click += new System.EventHandler(this.scaleId_Click);
            // 
            // factoryId
            // 
            this.factoryId.EditValue = "";
            this.factoryId.Location = new System.Drawing.Point(175, 136);
            this.factoryId.Name = "factoryId";
            this.factoryId.Properties.Appearance.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold);
            this.factoryId.Properties.Appearance.Options.UseFont = true;
            this.factoryId.Properties.AutoHeight = false;
            this.factoryId.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.factoryId.Properties.MaxLength = 10;
            this.factoryId.Size = new System.Drawing.Size(260, 35);
            this.factoryId.TabIndex = 115;
            this.factoryId.Click += new System.EventHandler(this.factoryId_Click);
            // 
            // btnLogin
            // 
            this.btnLogin.AllowFocus = false;
            this.btnLogin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnLogin.Appearance.BackColor = System.Drawing.SystemColors.HotTrack;
            this.btnLogin.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnLogin.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Appearance.Options.UseBackColor = true;
            this.btnLogin.Appearance.Options.UseFont = true;
            this.btnLogin.Appearance.Options.UseForeColor = true;
            this.btnLogin.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnLogin.Location = new System.Drawing.Point(869, 440);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(90, 140);
            this.btnLogin.TabIndex = 130;
            this.btnLogin.Text = "确定";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btn_3
            // 
            this.btn_3.AllowFocus = false;
            this.btn_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_3.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_3.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_3.Appearance.Options.UseBackColor = true;
            this.btn_3.Appearance.Options.UseFont = true;
            this.btn_3.Appearance.Options.UseForeColor = true;
            this.btn_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_3.Location = new System.Drawing.Point(781, 440);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new System.Drawing.Size(88, 70);
            this.btn_3.TabIndex = 126;
            this.btn_3.Text = "3";
            this.btn_3.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_2
            // 
            this.btn_2.AllowFocus = false;
            this.btn_2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_2.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_2.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_2.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_2.Appearance.Options.UseBackColor = true;
            this.btn_2.Appearance.Options.UseFont = true;
            this.btn_2.Appearance.Options.UseForeColor = true;
            this.btn_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_2.Location = new System.Drawing.Point(693, 440);
            this.btn_2.Name = "btn_2";
            this.btn_2.Size = new System.Drawing.Size(88, 70);
            this.btn_2.TabIndex = 125;
            this.btn_2.Text = "2";
            this.btn_2.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_0
            // 
            this.btn_0.AllowFocus = false;
            this.btn_0.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_0.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_0.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_0.Appearance.Options.UseBackColor = true;
            this.btn_0.Appearance.Options.UseFont = true;
            this.btn_0.Appearance.Options.UseForeColor = true;
            this.btn_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_0.Location = new System.Drawing.Point(605, 510);
            this.btn_0.Name = "btn_0";
            this.btn_0.Size = new System.Drawing.Size(264, 70);
            this.btn_0.TabIndex = 127;
            this.btn_0.Text = "0";
            this.btn_0.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_1
            // 
            this.btn_1.AllowFocus = false;
            this.btn_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_1.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_1.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_1.Appearance.Options.UseBackColor = true;
            this.btn_1.Appearance.Options.UseFont = true;
            this.btn_1.Appearance.Options.UseForeColor = true;
            this.btn_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_1.Location = new System.Drawing.Point(605, 440);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new System.Drawing.Size(88, 70);
            this.btn_1.TabIndex = 124;
            this.btn_1.Text = "1";
            this.btn_1.Click += new System.EventHandler(this.number_Click);
            // 
            // btnBack
            // 
            this.btnBack.AllowFocus = false;
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBack.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnBack.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnBack.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnBack.Appearance.Options.UseBackColor = true;
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.Appearance.Options.UseForeColor = true;
            this.btnBack.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnBack.Location = new System.Drawing.Point(869, 370);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 70);
            this.btnBack.TabIndex = 131;
            this.btnBack.Text = "退格";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btn_6
            // 
            this.btn_6.AllowFocus = false;
            this.btn_6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_6.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_6.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_6.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_6.Appearance.Options.UseBackColor = true;
            this.btn_6.Appearance.Options.UseFont = true;
            this.btn_6.Appearance.Options.UseForeColor = true;
            this.btn_6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_6.Location = new System.Drawing.Point(781, 370);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new System.Drawing.Size(88, 70);
            this.btn_6.TabIndex = 123;
            this.btn_6.Text = "6";
            this.btn_6.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_5
            // 
            this.btn_5.AllowFocus = false;
            this.btn_5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_5.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_5.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_5.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_5.Appearance.Options.UseBackColor = true;
            this.btn_5.Appearance.Options.UseFont = true;
            this.btn_5.Appearance.Options.UseForeColor = true;
            this.btn_5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_5.Location = new System.Drawing.Point(693, 370);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new System.Drawing.Size(88, 70);
            this.btn_5.TabIndex = 122;
            this.btn_5.Text = "5";
            this.btn_5.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_4
            // 
            this.btn_4.AllowFocus = false;
            this.btn_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_4.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_4.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_4.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_4.Appearance.Options.UseBackColor = true;
            this.btn_4.Appearance.Options.UseFont = true;
            this.btn_4.Appearance.Options.UseForeColor = true;
            this.btn_4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_4.Location = new System.Drawing.Point(605, 370);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new System.Drawing.Size(88, 70);
            this.btn_4.TabIndex = 121;
            this.btn_4.Text = "4";
            this.btn_4.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_7
            // 
            this.btn_7.AllowFocus = false;
            this.btn_7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_7.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_7.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_7.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_7.Appearance.Options.UseBackColor = true;
            this.btn_7.Appearance.Options.UseFont = true;
            this.btn_7.Appearance.Options.UseForeColor = true;
            this.btn_7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_7.Location = new System.Drawing.Point(605, 300);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new System.Drawing.Size(88, 70);
            this.btn_7.TabIndex = 118;
            this.btn_7.Text = "7";
            this.btn_7.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_8
            // 
            this.btn_8.AllowFocus = false;
            this.btn_8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_8.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_8.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_8.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_8.Appearance.Options.UseBackColor = true;
            this.btn_8.Appearance.Options.UseFont = true;
            this.btn_8.Appearance.Options.UseForeColor = true;
            this.btn_8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_8.Location = new System.Drawing.Point(693, 300);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new System.Drawing.Size(88, 70);
            this.btn_8.TabIndex = 119;
            this.btn_8.Text = "8";
            this.btn_8.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_9
            // 
            this.btn_9.AllowFocus = false;
            this.btn_9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_9.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btn_9.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_9.Appearance.ForeColor = System.Drawing.Color.White;
            this.btn_9.Appearance.Options.UseBackColor = true;
            this.btn_9.Appearance.Options.UseFont = true;
            this.btn_9.Appearance.Options.UseForeColor = true;
            this.btn_9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btn_9.Location = new System.Drawing.Point(781, 300);
            this.btn_9.Name = "btn_9";
            this.btn_9.Size = new System.Drawing.Size(88, 70);
            this.btn_9.TabIndex = 120;
            this.btn_9.Text = "9";
            this.btn_9.Click += new System.EventHandler(this.number_Click);
            // 
            // btnClear
            // 
            this.btnClear.AllowFocus = false;
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClear.Appearance.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnClear.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnClear.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnClear.Appearance.Options.UseBackColor = true;
            this.btnClear.Appearance.Options.UseFont = true;
            this.btnClear.Appearance.Options.UseForeColor = true;
            this.btnClear.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnClear.Location = new System.Drawing.Point(869, 300);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(90, 70);
            this.btnClear.TabIndex = 132;
            this.btnClear.Text = "清空";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.lblPassword.Location = new System.Drawing.Point(46, 210);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(121, 30);
            this.lblPassword.TabIndex = 134;
            this.lblPassword.Text = "秤      号：";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.lblUserName.Location = new System.Drawing.Point(46, 141);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(123, 30);
            this.lblUserName.TabIndex = 133;
            this.lblUserName.Text = "配送中心：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(46, 320);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(123, 30);
            this.label3.TabIndex = 136;
            this.label3.Text = "工作模式：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(46, 386);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 30);
            this.label4.TabIndex = 137;
            this.label4.Text = "打印格式：";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(175, 260);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(260, 35);
            this.comboBox1.TabIndex = 138;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(175, 320);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(260, 35);
            this.comboBox2.TabIndex = 139;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(175, 384);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(260, 35);
            this.comboBox3.TabIndex = 140;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(175, 449);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(260, 35);
            this.comboBox4.TabIndex = 142;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(46, 451);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(123, 30);
            this.label5.TabIndex = 141;
            this.label5.Text = "配送选择：";
            // 
            // Maxtime
            // 
            this.Maxtime.EditValue = "";
            this.Maxtime.Location = new System.Drawing.Point(699, 134);
            this.Maxtime.Name = "Maxtime";
            this.Maxtime.Properties.Appearance.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold);
            this.Maxtime.Properties.Appearance.Options.UseFont = true;
            this.Maxtime.Properties.AutoHeight = false;
            this.Maxtime.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.Maxtime.Properties.MaxLength = 10;
            this.Maxtime.Size = new System.Drawing.Size(260, 35);
            this.Maxtime.TabIndex = 143;
            this.Maxtime.Click += new System.EventHandler(this.Maxtime_Click);
            this.Maxtime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Maxtime_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(570, 139);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(123, 30);
            this.label6.TabIndex = 144;
            this.label6.Text = "查询时间：";
            // 
            // WcWeight
            // 
            this.WcWeight.EditValue = "";
            this.WcWeight.Location = new System.Drawing.Point(699, 202);
            this.WcWeight.Name = "WcWeight";
            this.WcWeight.Properties.Appearance.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Bold);
            this.WcWeight.Properties.Appearance.Options.UseFont = true;
            this.WcWeight.Properties.AutoHeight = false;
            this.WcWeight.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.WcWeight.Properties.MaxLength = 10;
            this.WcWeight.Size = new System.Drawing.Size(224, 35);
            this.WcWeight.TabIndex = 145;
            this.WcWeight.Click += new System.EventHandler(this.WcWeight_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(570, 208);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(123, 30);
            this.label7.TabIndex = 146;
            this.label7.Text = "误差范围：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(927, 205);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 30);
            this.label8.TabIndex = 147;
            this.label8.Text = "克";
            // 
            // TbBox
            // 
            this.TbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TbBox.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TbBox.FormattingEnabled = true;
            this.TbBox.Location = new System.Drawing.Point(175, 513);
            this.TbBox.Name = "TbBox";
            this.TbBox.Size = new System.Drawing.Size(260, 35);
            this.TbBox.TabIndex = 149;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(46, 515);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(123, 30);
            this.label9.TabIndex = 148;
            this.label9.Text = "标签打印：";
            // 
            // PriderItrmBox
            // 
            this.PriderItrmBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PriderItrmBox.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PriderItrmBox.FormattingEnabled = true;
            this.PriderItrmBox.Location = new System.Drawing.Point(175, 577);
            this.PriderItrmBox.Name = "PriderItrmBox";
            this.PriderItrmBox.Size = new System.Drawing.Size(260, 35);
            this.PriderItrmBox.TabIndex = 151;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(46, 579);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(123, 30);
            this.label10.TabIndex = 150;
            this.label10.Text = "订单打印：";
            // 
            // OnLineSetUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(1024, 712);
            this.Controls.Add(this.PriderItrmBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.TbBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.WcWeight);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.Maxtime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBox4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.comboBox3);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.scaleId);
            this.Controls.Add(this.factoryId);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btn_3);
            this.Controls.Add(this.btn_2);
            this.Controls.Add(this.btn_0);
            this.Controls.Add(this.btn_1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btn_6);
            this.Controls.Add(this.btn_5);
            this.Controls.Add(this.btn_4);
            this.Controls.Add(this.btn_7);
            this.Controls.Add(this.btn_8);
            this.Controls.Add(this.btn_9);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OnLineSetUp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OnLineSetUp";
            this.Load += new System.EventHandler(this.OnLineSetUp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.scaleId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.factoryId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Maxtime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WcWeight.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
