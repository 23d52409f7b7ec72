/*
 * Handles operator login for both the online and the offline paths. The username and password are
 * sent to the back-end login API together with the factory and scale ids read from pos.ini. On
 * success the reply fills the static UserLoginModel and AttratiItem values that later forms read.
 * The login and offline buttons share one click handler, and the sender decides whether the online
 * navigation form or the local Navigation form opens next. The settings and exit buttons either
 * open the setup form or end the process.
 */
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MainProject
{
    /// <summary>
    /// 登录：后台校验用户，填写 UserLoginModel 后进入导航；也可进入基础配置或退出
    /// </summary>
    public class OnLineLogin : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private DevExpress.XtraEditors.TextEdit userName;
        private DevExpress.XtraEditors.TextEdit password;
        private DevExpress.XtraEditors.SimpleButton btnLogin;
        /// <summary>
        /// btnOffLine is wired to btnLogin_Click too; its only effect there is choosing the local
        /// Navigation form.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOffLine;
        private DevExpress.XtraEditors.SimpleButton btnSetUp;
        private DevExpress.XtraEditors.SimpleButton btnExit;

        public OnLineLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 登录(离线登录同样经后台校验，进入本地数据库的导航)
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The username is trimmed before the empty check and before sending, but the password
            // is used exactly as typed.
            if (string.IsNullOrEmpty(userName.Text.Trim()) || string.IsNullOrEmpty(password.Text))
            {
                MessageUtil.ShowMessageBox("请输入用户名和密码！", "提示信息", MsgBoxType.OK, 5);
                return;
            }
            try
            {
                if (!Login(userName.Text.Trim(), password.Text))
                {
                    return;
                }
                // Comparing sender is how the shared handler tells the two buttons apart; any
                // sender other than btnOffLine opens OnLineNavigation.
                Form navigation = sender == btnOffLine ? (Form)new Navigation() : new OnLineNavigation();
                this.Hide();
                navigation.ShowDialog();
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                // Network, JSON and missing-field errors thrown inside Login all end up here,
                // under the same network-error message.
                MessageUtil.ShowMessageBox("网络异常，请稍后再试！" + ex.Message, "提示信息", MsgBoxType.OK, 5);
            }
        }

        /// <summary>
        /// 后台校验用户名密码(配送中心、秤号取自 pos.ini)，成功后填写登录信息
        /// </summary>
        public bool Login(string user, string pwd)
        {
            JObject param = new JObject();
            param["userName"] = user;
            param["password"] = pwd;
            // factoryId comes from the marketid key, and both ids default to empty when pos.ini
            // lacks them.
            param["factoryId"] = OperateIniFile.ReadIniData("System", "marketid", "", @".\pos.ini");
            param["scaleId"] = OperateIniFile.ReadIniData("System", "scaleId", "", @".\pos.ini");
            string result = RestClient.postHttp(Program.cfg["url"].ToString() + "api/system/user/login", param.ToString());
            JObject jo = (JObject)JsonConvert.DeserializeObject(result);
            // Only code "0" counts as success; any other code shows the server's msg and leaves
            // UserLoginModel as it was.
            if (jo["code"].ToString() != "0")
            {
                MessageUtil.ShowMessageBox(jo["msg"].ToString(), "提示信息", MsgBoxType.OK, 5);
                return false;
            }
            JToken data = jo["data"];
            UserLoginModel.USER_LOGIN_ID = data["userLoginId"].ToString();
            UserLoginModel.PARTY_ID = data["partyId"].ToString();
            UserLoginModel.NAME = data["name"].ToString();
            UserLoginModel.PRINT_TEL = data["printTel"].ToString();
            UserLoginModel.PRODUCT_STORE_ID = data["productStoreId"].ToString();
            UserLoginModel.STORE_NAME = data["storeName"].ToString();
            UserLoginModel.SCALE_ID = data["scaleId"].ToString();
            UserLoginModel.IS_WEIGHT = data["isWeight"].ToString();
            // weight is read as a nullable decimal, so a JSON null stays null instead of becoming
            // text like the other fields.
            UserLoginModel.WEIGHT = data["weight"].ToObject<decimal?>();
            UserLoginModel.WINDOW_ID = data["windowId"].ToString();
            AttratiItem.scaleType = OperateIniFile.ReadIniData("System", "PSscaleType", "", @".\pos.ini");
            return true;
        }

        /// <summary>
        /// 基础配置
        /// </summary>
        private void btnSetUp_Click(object sender, EventArgs e)
        {
            OnLineSetUp setUp = new OnLineSetUp();
            this.Hide();
            setUp.ShowDialog();
            this.Close();
            this.Dispose();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
            // Application.Exit only asks the message loops to close; Environment.Exit then ends
            // the process with code 0 at once.
            Environment.Exit(0);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.userName = new DevExpress.XtraEditors.TextEdit();
            this.password = new DevExpress.XtraEditors.TextEdit();
            this.btnLogin = new DevExpress.XtraEditors.SimpleButton();
            this.btnOffLine = new DevExpress.XtraEditors.SimpleButton();
            this.btnSetUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 26F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Size = new System.Drawing.Size(1024, 120);
            this.label1.Text = "在线配送登录";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUserName / userName
            // 
            this.lblUserName.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.lblUserName.Location = new System.Drawing.Point(280, 220);
            this.lblUserName.Size = new System.Drawing.Size(130, 40);
            this.lblUserName.Text = "用户名：";
            this.userName.Location = new System.Drawing.Point(420, 220);
            this.userName.Name = "userName";
            this.userName.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.userName.Size = new System.Drawing.Size(320, 40);
            // 
            // lblPassword / password
            // 
            this.lblPassword.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.lblPassword.Location = new System.Drawing.Point(280, 300);
            this.lblPassword.Size = new System.Drawing.Size(130, 40);
            this.lblPassword.Text = "密  码：";
            this.password.Location = new System.Drawing.Point(420, 300);
            this.password.Name = "password";
            this.password.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.password.PasswordChar = '*';
            this.password.Size = new System.Drawing.Size(320, 40);
            // 
            // buttons
            // 
            this.btnLogin.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnLogin.Location = new System.Drawing.Point(200, 400);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(140, 60);
            this.btnLogin.Text = "登  录";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnOffLine.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnOffLine.Location = new System.Drawing.Point(360, 400);
            this.btnOffLine.Name = "btnOffLine";
            this.btnOffLine.Size = new System.Drawing.Size(140, 60);
            this.btnOffLine.Text = "离线登录";
            this.btnOffLine.Click += new System.EventHandler(this.btnLogin_Click);
            this.btnSetUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnSetUp.Location = new System.Drawing.Point(520, 400);
            this.btnSetUp.Name = "btnSetUp";
            this.btnSetUp.Size = new System.Drawing.Size(140, 60);
            this.btnSetUp.Text = "设  置";
            this.btnSetUp.Click += new System.EventHandler(this.btnSetUp_Click);
            this.btnExit.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnExit.Location = new System.Drawing.Point(680, 400);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(140, 60);
            this.btnExit.Text = "退  出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // OnLineLogin
            // 
            this.ClientSize = new System.Drawing.Size(1024, 712);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSetUp);
            this.Controls.Add(this.btnOffLine);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.password);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.userName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OnLineLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
        }
    }
}
