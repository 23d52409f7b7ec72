/*
 * Builds the main menu for local-database delivery, which fills its header from the login data in
 * UserLoginModel, pos.ini and the database, then hands work to ManualDistribute.dll.
 * Navigation_Load runs once when the form loads: it fills the store, scale, user and paper-type
 * labels, opens the sorting controller if one is set, and shows the distribution version. The two
 * delivery buttons call an entry point in ManualDistribute.dll by name, passing this form. The
 * timer keeps the clock label current, and the return button goes back to the login form.
 */
using MES.WMS.Common.SPMES_PTL_API;
using PosCommons;
using PosCommons.Database.DAL;
using PosCommons.Model;
using PosCommons.Model.UserModel;
using PosCommons.Module;
using PosCommons.Moudule;
using PosCommons.Moudule.DLL;
using PosCommons.UI;
using ManualDistribute;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MainProject
{
    /// <summary>
    /// 导航(本地数据库)：自动配送、手动配送走 ManualDistribute 的本地配送界面，退出回到登录
    /// </summary>
    public partial class Navigation : BaseMainForm
    {
        #region INIT
        public Navigation()
        {
            InitializeComponent();
        }
        #endregion

        #region BUTTON EVENT
        /// <summary>
        /// 返回按钮
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // The login form is shown modally, so this form stays hidden until the login form
            // closes; only then is this form closed and disposed.
            OnLineLogin login = new OnLineLogin();
            this.Hide();
            login.ShowDialog();
            Close();
            this.Dispose();
        }

        /// <summary>
        /// 手动配送
        /// </summary>
        private void btnManualDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                object errMes = null;
                // Loads ManualDistribute.dll, finds the ManualDistribute.Run type and calls its
                // ProductOrderShow method with this form as the only argument; the errMes output
                // is not read here.
                DllInvoke.Invoke("ManualDistribute.dll", "ManualDistribute.Run", "ProductOrderShow", new object[] { this }, out errMes);
            }
            catch (Exception ex)
            {
                // Makes this form visible again whatever the called code did to it, then reports
                // the exception text.
                this.Visible = true;
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }

        /// <summary>
        /// 自动配送：配送计划与商品计划在 ManualDistribute 中选择
        /// </summary>
        private void btnAutoDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                object errMes = null;
                // Same call path as manual delivery, but runs AutoDeliveryShow, where the delivery
                // plans are chosen.
                DllInvoke.Invoke("ManualDistribute.dll", "ManualDistribute.Run", "AutoDeliveryShow", new object[] { this }, out errMes);
            }
            catch (Exception ex)
            {
                this.Visible = true;
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 5);
            }
        }
        #endregion

        private void Navigation_Load(object sender, EventArgs e)
        {
            try
            {
                // 门店编码-门店名称
                lable_storeID.Text = UserLoginModel.PRODUCT_STORE_ID + "-" + UserLoginModel.STORE_NAME;
                // 秤号
                label_scaleNumber.Text = UtilCommons.iniReadValue("System", "scaleId") + "号秤";
                //登录名
                label_userName.Text = UserLoginModel.NAME;
                // 本地配送单按数据库中的打印模板(DLL_CONSTANT PRINT_TEMPLATE)打印
                List<DllConstantModel> templates = null;
                // Looks up the PRINT_TEMPLATE rows for the logged-in store; only the first row's
                // value is used, and no rows or a null list gives an empty string.
                new DbDAL().DllControl(UserLoginModel.PRODUCT_STORE_ID, "PRINT_TEMPLATE", ref templates);
                string printStyle = templates != null && templates.Count > 0 ? templates[0].CONSTANT_VALUE : "";
                // Known codes are 80, SMALL, BIG and A5, matched exactly with case; any other
                // value, including empty, shows the not-set text.
                if (printStyle == "80")
                {
                    this.label2.Text = "80热敏纸";
                }
                else if (printStyle == "SMALL")
                {
                    this.label2.Text = "上海打印纸";
                }
                else if (printStyle == "BIG")
                {
                    this.label2.Text = "三联打印纸";
                }
                else if (printStyle == "A5")
                {
                    this.label2.Text = "A5打印纸";
                }
                else
                {
                    this.label2.Text = "未设置打印纸张类型";
                }
                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                {
                    // isNotOpen is a shared flag, so the connection on port 6020 is tried only
                    // while it is still set; after a success, later loads of this form skip the
                    // connect, and a failure is only logged, leaving the flag set so the next load
                    // tries again.
                    if (AttrClass.isNotOpen)
                    {
                        if (SPMES_PTL.SPMES_PTL_Connect(AttrClass.controllerIp, 6020))
                        {
                            AttrClass.isNotOpen = false;
                        }
                        else
                        {
                            LogHelpler.WriteLog("Navigation_Load 分拣控制器打开失败");
                        }
                    }
                }
                string version = OnLineNavigation.getDistributionVersion();
                // An empty version leaves the designer default text in the label.
                if (version != "")
                {
                    label_pos_version.Text = version;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "信息提示", MsgBoxType.OK, 5);
            }
        }

        /// <summary>
        /// 器件时间计时
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Shows the current date and time plus the weekday name, formatted with the current
            // culture; the timer is enabled in the designer and keeps its default interval.
            label_time.Text = DateTime.Now.ToString() + " " + DateTime.Now.ToString("dddd");
        }
    }
}
