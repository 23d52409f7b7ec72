/*
 * Automatic delivery screen. When shown, it starts reading the scale, looks up a
 * quantity-conversion flag, and then either restores saved temporary state or loads the first
 * store delivery command and its item lines into the plan grid. For the SG scale, a background
 * thread polls the native library every 100 ms and posts each reading to the UI thread. There it
 * updates weight and tare labels, picks a weight display or a quantity box from the current
 * product's unit, and copies values to a customer-facing screen. The subScreen ini value chooses
 * which customer screen object is used, and load, refresh and exit all branch on it the same way.
 * Exiting stops the scale, closes that screen and disconnects the PTL controller when an IP is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PosCommons.Model.DistributeModel;
using PosCommons.CommonMethod;
using System.Threading;
using PosCommons.Database;
using System.Data;
using System.Drawing;
using ManualDistribute.BLL;
using PosCommons.Model;
using PosCommons.Moudule;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using NLog;
using System.Net.Sockets;
using DevExpress.XtraGrid.Views.Grid;
using PosCommons;
using ManualDistribute.DAL;
using MES.WMS.Common.SPMES_PTL_API;
using DeliveryCommandItemDtlModel = PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel;
using PosCommons.CustomerScreen;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System.Collections.Concurrent;

namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        /// <summary>
        /// Set only by the two-argument constructor. On return, a non-null formBase is shown again
        /// and this form is disposed; when it is null, the form closes itself instead.
        /// </summary>
        private BaseMainForm formBase;
        private BaseForm formParent;
        private ScaleHelpers sHelper;
        /// <summary>
        /// These three hold the display text that getStoreStatus returns for code groups 1041, 1040
        /// and 1003. data() fills them from the current command and joins them into the store name
        /// label.
        /// </summary>
        public string storeStatusId;//门店状态（0正常，1暂停配送）
        public string productStoreTypeId;//门店类型（0专卖店，1超市）
        public string brandCode;//品牌(0专卖店,1城市超市)
        /// <summary>
        /// The DllImport attributes below repeat the library name as a literal rather than using
        /// this constant.
        /// </summary>
        private const string dll_name = "sg_pos_ad_dll.dll";
        public decimal demandQuantity;
        private string msg;

        #region 控件
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.SimpleButton btnOrderInvalid;
        private DevExpress.XtraEditors.SimpleButton btnWeight;
        private DevExpress.XtraEditors.SimpleButton btnTare;
        private DevExpress.XtraEditors.SimpleButton btnFixedTare;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnChoiceProductDelete;
        private DevExpress.XtraEditors.SimpleButton btnDeleteAllProduct;
        private DevExpress.XtraEditors.SimpleButton btnClearTare;
        private DevExpress.XtraEditors.SimpleButton btnComplete;
        private DevExpress.XtraEditors.SimpleButton btnPlanPDown;
        private DevExpress.XtraEditors.SimpleButton btnPlanPUp;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox cbCarryBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblFacilityName;
        private DevExpress.XtraEditors.SimpleButton btn_0;
        private DevExpress.XtraEditors.SimpleButton btn_00;
        private DevExpress.XtraEditors.SimpleButton btn_point;
        private DevExpress.XtraEditors.SimpleButton btn_1;
        private DevExpress.XtraEditors.SimpleButton btn2;
        private DevExpress.XtraEditors.SimpleButton btn_3;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btn_4;
        private DevExpress.XtraEditors.SimpleButton btn_5;
        private DevExpress.XtraEditors.SimpleButton btn_6;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btn_7;
        private DevExpress.XtraEditors.SimpleButton btn_8;
        private DevExpress.XtraEditors.SimpleButton btn_9;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblStoreName;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private System.Windows.Forms.Label lblTaraW;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCurrentWeight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton btnStartDelivery;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblDeliveryMessage;
        private DevExpress.XtraGrid.GridControl gcDataPlan;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDataPlan;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.SimpleButton btnAddProduct;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPDown;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPUP;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private System.Windows.Forms.Label lblChangeBoxMessage;
        private System.Windows.Forms.Panel panelProduct;
        private PosCommons.UI.CircleLabel clblZero;
        private PosCommons.UI.CircleLabel clblTara;
        private PosCommons.UI.CircleLabel clblStable;
        private System.Windows.Forms.Label lblTare;
        private System.Windows.Forms.Label lblZero;
        private System.Windows.Forms.Label lblStable;
        private DevExpress.XtraEditors.TextEdit txtQuantity;
        private DevExpress.XtraEditors.SimpleButton btnWeightShortage;
        private DevExpress.XtraEditors.SimpleButton btnWeightCancel;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lblProductWeight;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblBoxDeviationMessage;
        private DevExpress.XtraEditors.SimpleButton btn_UpdateDelivery;
        private System.Windows.Forms.Label lblPlanName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label postingDate;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.Panel deleteType;
        private PosCommons.UI.SoundButton Revoke;
        private PosCommons.UI.SoundButton NotSingleReturn;
        private PosCommons.UI.SoundButton SingleReturn;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.TextEdit txtDeliveryQuantity;
        private DevExpress.XtraSplashScreen.SplashScreenManager ssm;
        private System.Windows.Forms.Label lab_psmode;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public AutoDeliveryForm()
        {
            InitializeComponent();
        }
        public AutoDeliveryForm(BaseMainForm bmf, BaseForm bf)
        {
            formBase = bmf;
            formParent = bf;
            InitializeComponent();
        }

        #region 刷新表单部分
        /// <summary>
        /// The caller must assign dpm and pdpm before the form is shown, because data() reads
        /// dpm.DELIVERY_PLAN_ID, dpm.PROD_CATALOG_ID and pdpm.PLAN_ID without checking them. The
        /// Load handler reads the facility name and plan description from dpm when it is set.
        /// </summary>
        public DeliveryPlanModel dpm = null;// 传过来的参数
        public ProductDeliveryPlanModel pdpm = null;
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Handed to the customer screen's DeliveryBindData together with the delivery grid's
        /// focused row once loading finishes.
        /// </summary>
        private List<DeliveryItemDtlModel> dimList = null;// 获取主表单列表数据

        private DeliveryHeaderDtlModel headerM = null;// 单据头数据
        AotuDeliveryModel dmodel = new AotuDeliveryModel();// 读取返回的单据数据
        private List<DeliveryBoxModel> dbm = null;


        private string docId = string.Empty;


        /// <summary>
        /// Filled by StoreDeliveryCommandData for the current time window. Only the first entry
        /// becomes sdcModel and drives the rest of the screen.
        /// </summary>
        private List<StoreDeliveryCommandModel> sdcmList = null;// 门店配送交接单列表数据
        private StoreDeliveryCommandModel sdcModel = null;

        /// <summary>
        /// Bound to gcDataPlan. It is also passed to SendProductList on a separate thread when a
        /// PTL controller IP is configured.
        /// </summary>
        private List<DeliveryCommandItemDtlModel> commandItems = null;// 单据明细（配送计划）
        private DeliveryCommandItemDtlModel dcModel = null;// 单据头信息
        /// <summary>
        /// When pModel is set, showWeight uses it and ignores dcModel. Only when pModel is null
        /// does dcModel's name, price and sale unit drive the display.
        /// </summary>
        private ProductModel pModel = null;// 产品的选择框对应的信息（门店要货的产品）
        DeliveryCustomerScreen customerScreen = null;
        SubScreenCustomerScreen subCustomerScreen = null;

        ProductModel productM = null;
        private string startTime = null;
        private string endTime = null;

        decimal tWeight = 0;//记录添加箱子时的总重量

        #endregion
        #region 重量相关方法

        private int minquantity = 1;//标品数量
        private int texts = 1;//是否标品
        /// <summary>
        /// Read once from the System section of pos.ini. An empty value makes getKGConver set
        /// KGConver to "N" without querying, and the same value is passed to both delivery queries
        /// in data().
        /// </summary>
        string scaleId = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");// 电子秤的ID
        #region SG动态库调取

        /// <summary>
        /// read_standard fills the caller's buffer. getweight treats a return of 0xF0 as success.
        /// showWeight reads byte 0 as status bits, bytes 1–7 as weight text and bytes 9–15 as tare
        /// text.
        /// </summary>
        [DllImport("sg_pos_ad_dll.dll", CharSet = CharSet.Ansi)]
        private static extern int read_standard(byte[] sbweight);//SG秤取得重量-----两种模式//0在线模式 1脱机模式
        [DllImport("sg_pos_ad_dll.dll", CharSet = CharSet.Ansi)]
        private static extern int send_zero();
        [DllImport("sg_pos_ad_dll.dll", CharSet = CharSet.Ansi)]
        private static extern int send_tare(String arg0);
        #endregion

        /// <summary>
        /// quitFlag is the only stop signal for the polling loop. It is written on the UI thread
        /// and checked by the worker before each read, so the loop ends at most one read plus 100
        /// ms after it is set.
        /// </summary>
        Thread threadScale = null;
        bool quitFlag = false;

        int lastStableTickCount;
        bool isPreviousStable;

        /// <summary>
        /// SG称的值
        /// </summary>
        public string strWeight = "";

        /// <summary>
        /// SG固定皮重的值
        /// </summary>
        public string strTare = "";
        /// <summary>
        /// "1" selects DeliveryCustomerScreen (customerScreen). Any other value, including an empty
        /// or missing entry, selects SubScreenCustomerScreen (subCustomerScreen).
        /// </summary>
        private string subScreen = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("Config", "subScreen", "", ".\\pos.ini");//双屏与单屏,0为双屏,1为单屏

        #endregion

        #region 货笼分页相关
        int pageS = 6;
        int currentP = 1;
        int pageT = 0;

        int pageSP = 15;
        int currentPP = 1;
        int pageTP = 0;
        /// <summary>
        /// getKGConver sets this to "Y" or "N". showWeight only shows the fixed quantityStr for a
        /// weighed product when this, psConver and a positive quantityStr all agree.
        /// </summary>
        public string KGConver = "";//带出qty是不是乘以转换比
        public string psConver = "";//根据称的配置
        public decimal quantityStr = 0;
        public string commodityId = "";
        public string noCanle = "";//是否禁止取消串码明细

        #endregion

        #region 页面部分
        /// <summary>
        /// Runs only after the operator confirms the prompt, which names the business from label9.
        /// Any exception is logged twice (NLog and createLog) and swallowed, so the form stays open
        /// if shutdown fails partway.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {

            if (MessageUtil.ShowMessageBox("您确定要退出[" + label9.Text + "]业务么?", "提示信息", MessageBoxButton.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    if (formBase != null)
                    {
                        // The SG scale is stopped by ending the polling thread. Other scale types
                        // go through sHelper's release instead. showWeight posts with BeginInvoke
                        // rather than Invoke, so the worker never waits on the UI thread, and the
                        // Join inside killWeightThread cannot block on it.
                        if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                        {
                            //添加外接称服务
                            killWeightThread();
                        }
                        else
                        {
                            if (sHelper != null)
                            {
                                sHelper.ReleaseResourse();
                            }
                        }

                        // The parent main form is made visible and raised before this form is
                        // disposed, so the user returns to it directly.
                        this.formBase.Visible = true;
                        this.formBase.BringToFront();                        

                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.CloseForm();
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.CloseForm();
                            }
                        }

                        this.Dispose();
                    }
                    else
                    {
                        if (subScreen == "1")
                        {
                            if (customerScreen != null)
                            {
                                customerScreen.CloseForm();
                            }
                        }
                        else
                        {
                            if (subCustomerScreen != null)
                            {
                                subCustomerScreen.CloseForm();
                            }
                        }

                        this.Close();
                    }

                    // Runs after either branch, even though the form has already been disposed or
                    // closed. It disconnects the PTL controller and sets AttrClass.isNotOpen to
                    // true.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;

                    }

                }
                catch (Exception ex)
                {
                    logger.Error("AutoDelivery btnReturn_Click :" + ex.Message);
                    createLog(ex);
                }
            }
        }

        /// <summary>
        /// Hides the deleteType panel and creates the customer screen chosen by subScreen, titled
        /// with label9's text. When dpm is set it also shows the facility name and the plan
        /// description in brackets. Errors are shown to the user and logged.
        /// </summary>
        private void AutoDelivery_Load(object sender, EventArgs e)
        {
            try
            {
                deleteType.Visible = false;

                if (subScreen == "1")
                {
                    customerScreen = new DeliveryCustomerScreen();
                    customerScreen.LoadForm(label9.Text);

                    if (dpm != null)
                    {
                        lblFacilityName.Text = dpm.FACILITY_NAME;
                        lblPlanName.Text = "[" + dpm.DESCRIPTION + "]";
                    }
                }
                else
                {
                    subCustomerScreen = new SubScreenCustomerScreen();
                    subCustomerScreen.LoadForm(label9.Text);

                    if (dpm != null)
                    {
                        lblFacilityName.Text = dpm.FACILITY_NAME;
                        lblPlanName.Text = "[" + dpm.DESCRIPTION + "]";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButton.OK);
                createLog(ex);
            }
        }

        /// <summary>
        /// KGConver becomes "Y" only when scaleId is non-empty, the lookup returns flag "S", and
        /// the first row's KG_CONVER is exactly "Y". Every other normal path sets "N". If an
        /// exception occurs, only a message box appears and KGConver keeps its previous value,
        /// initially "", which showWeight treats the same as "N".
        /// </summary>
        public void getKGConver()
        {
            try
            {
                if (!string.IsNullOrEmpty(scaleId))
                {
                    //获取是否带出qty是不是乘以转换比
                    List<PSDeliveryWindow> psD = new List<PSDeliveryWindow>();
                    var msD = DbBLL.getKGConver(UserLoginModel.PRODUCT_STORE_ID, scaleId, ref psD);
                    if (msD.flag.Equals("S"))
                    {
                        if (psD[0].KG_CONVER != null)
                        {
                            if (psD[0].KG_CONVER.Equals("Y"))
                            {
                                KGConver = psD[0].KG_CONVER;
                            }
                            else
                            {
                                KGConver = "N";
                                return;
                            }
                        }
                        else
                        {
                            KGConver = "N";
                            return;
                        }
                    }
                    else
                    {
                        KGConver = "N";
                    }
                }
                else
                {
                    KGConver = "N";
                }

            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Scale reading starts unless IS_WEIGHT is exactly "N"; a null or empty value counts as
        /// enabled. getKGConver runs in both cases, before any data loads. If starting the scale
        /// throws, the handler returns early, so neither the temp-table restore nor data() runs.
        /// </summary>
        private void AutoDelivery_Shown(object sender, EventArgs e)
        {
            try
            {
                //读取秤重量
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                    }
                    else
                    {
                        weight();
                    }
                }
                else
                {
                    // With weighing switched off, the four scale buttons are disabled and no
                    // polling thread is started.
                    btnTare.Enabled = false;
                    btnClearTare.Enabled = false;
                    btnWeight.Enabled = false;
                    btnFixedTare.Enabled = false;
                }

                getKGConver();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息", MessageBoxButton.OK);
                createLog(ex);
                return;
            }

            //3.如果此时有临时表,读取临时表信息
            try
            {
                // Looks for the newest saved row with TEMPCATEGORY 'ZD'. Any row means interrupted
                // work is restored instead of loading fresh delivery commands.
                string sql = "SELECT top 1 *  FROM  DELIVERY_COMMAND_TEMP  where TEMPCATEGORY='ZD' order by  TEMP_ID desc;";
                DataBase dtb = new DataBase();
                DataTable dt = dtb.GetDataTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    ObtainTemporaryTable();
                }
                else
                {
                    //开始加载数据
                    data();

                }
                // Runs after the restore or load, so the customer screen receives whatever dimList
                // and commandItems now hold, along with each grid's focused row.
                if (subScreen == "1")
                {
                    if (customerScreen != null)
                    {
                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        customerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        if (dpm != null)
                        {
                            customerScreen.FacilityData(dpm.FACILITY_NAME);
                        }

                    }
                }
                else
                {
                    if (subCustomerScreen != null)
                    {
                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                        subCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                        if (dpm != null)
                        {
                            subCustomerScreen.FacilityData(dpm.FACILITY_NAME);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", MessageBoxButton.OK);
                createLog(ex);
            }

        }
        //开始加载数据
        private void data()
        {
            try
            {
                if (!DeliveryHour.hour.HasValue)
                {
                    ReturnBaseModel rbm2;
                    List<DllConstantModel> dlList;
                    dlList = null;
                    rbm2 = DbBLL.DllControl(UserLoginModel.PRODUCT_STORE_ID, "DELIVERYHOUR", ref dlList);
                    if (rbm2.flag.Equals("S"))
                    {
                        if (dlList != null && dlList.Count != 0 && !string.IsNullOrEmpty(dlList[0].CONSTANT_VALUE))
                        {
                            int hour = 0;
                            bool b = int.TryParse(dlList[0].CONSTANT_VALUE, out hour);
                            if (!b)
                            {
                                MessageUtil.ShowMessageBox("请联系管理员配置正确的配送时长,当前配置:" + dlList[0].CONSTANT_VALUE + ".", "提示信息", MessageBoxButton.OK);
                                return;
                            }

                            DeliveryHour.hour = hour;
                            this.startTime = System.DateTime.Now.AddHours(-hour).ToString("yyyy-MM-dd HH:mm:ss");
                            this.endTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//当前时间
                        }
                        else
                        {
                            startTime = null;
                            endTime = null;
                        }
                    }
                    else
                    {
                        MessageUtil.ShowMessageBox(rbm2.msg, "提示信息", MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    // On the cached path the window is recomputed from the current time on every
                    // call, so the end is always "now".
                    this.startTime = System.DateTime.Now.AddHours(-Convert.ToInt32(DeliveryHour.hour)).ToString("yyyy-MM-dd HH:mm:ss");
                    this.endTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//当前时间
                }

                // Fetches store delivery commands for this plan, scale, catalog and product plan
                // within the window. A flag other than "S" shows the returned message and stops.
                ReturnBaseModel rbm = DbBLL.StoreDeliveryCommandData(dpm.DELIVERY_PLAN_ID, scaleId, dpm.PROD_CATALOG_ID, pdpm.PLAN_ID, startTime, endTime, ref sdcmList);
                if (!rbm.flag.Equals("S"))
                {
                    MessageUtil.ShowMessageBox(rbm.msg, "提示信息", MessageBoxButton.OK);
                    return;
                }

                // With no commands, the customer screen's facility and store texts are cleared and
                // the user is told to exit. Nothing is bound to the grids.
                if (sdcmList == null || sdcmList.Count <= 0)
                {
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.FacilityData("");
                            customerScreen.StoreData("");
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.FacilityData("");
                            subCustomerScreen.StoreData("");
                        }
                    }

                    MessageUtil.ShowMessageBox("无自动配送门店要货信息,请退出!", "提示信息", MessageBoxButton.OK);
                    return;
                }

                if (sdcmList != null && sdcmList.Count > 0)
                {
                    //这里的数据是重点(门店配送交接单主表)
                    sdcModel = sdcmList[0];
                    commandItems = deliveryCommandItemDate2(sdcModel.DOC_ID, scaleId);
                    if (commandItems != null && commandItems.Count > 0)
                    {
                        gcDataPlan.DataSource = commandItems;//这里的数据是重点
                        // Each code is turned into display text by getStoreStatus, and the results
                        // go into the store name label as "name(type,status,brand)".
                        storeStatusId = getStoreStatus("1041", sdcModel.STORE_STATUS_ID);
                        productStoreTypeId = getStoreStatus("1040", sdcModel.PRODUCT_STORE_TYPE_ID);
                        brandCode = getStoreStatus("1003", sdcModel.BRAND_CODE);
                        lblStoreName.Text = sdcModel.STORE_NAME + "(" + productStoreTypeId + "," + storeStatusId + "," + brandCode + ")";
                        getProductShipmentBoxType(commandItems[0].PRODUCT_ID, 1);
                        // A missing posting date shows as blank; otherwise only the date part is
                        // shown.
                        if (!sdcModel.POSTING_DATE.HasValue)
                        {
                            postingDate.Text = "";
                        }
                        else
                        {
                            postingDate.Text = Convert.ToDateTime(sdcModel.POSTING_DATE).ToString("yyyy-MM-dd");
                        }
                        if (sdcModel.PS_MODE == null)
                        {
                            lab_psmode.Text = "";
                        }
                        else
                        {
                            lab_psmode.Text = getPsModeName();
                        }
                        LogHelpler.WriteLog("AutoDeliveryForm controllIp" + AttrClass.controllerIp);
                        // The product list is sent to the PTL controller on a new thread that is
                        // not joined, so loading continues without waiting for it.
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            Thread thread1 = new Thread(new ParameterizedThreadStart(SendProductList));
                            thread1.Start(commandItems);
                        }
                    }




                    // Refreshes the selected customer screen with the facility and the current
                    // store. This runs even when the command had no item lines.
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            if (dpm != null)
                            {
                                customerScreen.FacilityData(dpm.FACILITY_NAME);
                            }
                            if (sdcModel != null)
                            {
                                customerScreen.StoreData(sdcModel.STORE_NAME);
                            }
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            if (dpm != null)
                            {
                                subCustomerScreen.FacilityData(dpm.FACILITY_NAME);
                            }
                            if (sdcModel != null)
                            {
                                subCustomerScreen.StoreData(sdcModel.STORE_NAME);
                            }
                        }
                        else
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown, so AutoDelivery_Shown's catch shows its
                // message to the user.
                createLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// On a flag other than "S" the message is shown, but the list is still returned, possibly
        /// null. data() checks for null or empty before binding it.
        /// </summary>
        private List<DeliveryCommandItemDtlModel> deliveryCommandItemDate2(string docId, string scaleId)
        {
            List<DeliveryCommandItemDtlModel> commandItemList = null;
            var rbm = DbBLL.DeliveryCommandItemDataById2(docId, scaleId, pdpm.PLAN_ID, ref commandItemList);
            if (!rbm.flag.Equals("S"))
            {
                MessageUtil.ShowMessageBox(rbm.msg, "提示信息", MessageBoxButton.OK);
            }
            return commandItemList;
        }
        #endregion

        /// <summary>
        /// Looks up the display name for sdcModel.PS_MODE in parameter group 1001, with single
        /// quotes doubled in the code value. The loop overwrites the result on each row, so the
        /// FX_NAME of the last row wins. With no rows, the result is an empty string.
        /// </summary>
        private string getPsModeName()
        {
            string psModeName = "";
            DataBase data = new DataBase();
            string sb1 = string.Format("SELECT *  FROM ZDEV_PARAM_CONTENT WHERE  FX_CODE='{0}' AND FL_CODE = '1001'", sdcModel.PS_MODE.ToString().Replace("'", "''"));

            DataSet ds2 = data.GetDataSet(sb1);
            if (ds2 != null && ds2.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    psModeName = ds2.Tables[0].Rows[i]["FX_NAME"].ToString();
                }
            }
            return psModeName;
        }

        #region SG秤

        //添加外接称服务
        private void getSgWeight()
        {
            killWeightThread();
            startWeightThread();
        }


        /// <summary>
        /// threadScale is not reset to null, so a later call joins a thread that has already
        /// finished, which returns at once.
        /// </summary>
        private void killWeightThread()
        {
            if (threadScale != null)
            {
                quitFlag = true;
                threadScale.Join();
            }
        }
        /// <summary>
        /// Runs on the UI thread because it clears the three indicators and sets the weight label
        /// to 0.000 before the first reading. quitFlag must be cleared before Start, or the new
        /// loop would exit immediately.
        /// </summary>
        private void startWeightThread()
        {
            clblStable.bColor = Color.White;
            clblZero.bColor = Color.White;
            clblTara.bColor = Color.White;
            lblProductWeight.Text = "0.000";
            quitFlag = false;
            threadScale = new Thread(WeightThread);
            threadScale.Start();
        }

        /// <summary>
        /// Each iteration reads once and then sleeps 100 ms, giving about ten readings a second for
        /// as long as quitFlag stays false.
        /// </summary>
        void WeightThread()
        {
            while (!quitFlag)
            {
                getweight();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// A new 50-byte buffer is used per read, so a reading already posted to the UI thread is
        /// never overwritten by the next one. A return code other than 0xF0 is logged with its
        /// value and skipped, and polling continues.
        /// </summary>
        private void getweight()
        {
            byte[] bytes_weight = new byte[50];
            try
            {
                int ri = read_standard(bytes_weight);
                if (ri != 0xF0)
                    throw new Exception(ri.ToString());
                showWeight(bytes_weight);
            }
            catch (Exception e)
            {
                createLog(e);
            }
        }
        /// <summary>
        /// Called from the worker thread, it re-posts itself with the same buffer through
        /// BeginInvoke and returns at once. The UI-thread branch then does the work.
        /// </summary>
        private void showWeight(byte[] bytes_weight)
        {
            try
            {
                if (this.InvokeRequired)  //代表非UI线程
                {
                    this.BeginInvoke(new handleShowWeight(showWeight), bytes_weight);
                }
                else                //代表UI线程
                {
                    // Both values are decoded with the system's default ANSI code page and shown
                    // as text without parsing. Byte 8 between them is not read.
                    strWeight = Encoding.Default.GetString(bytes_weight, 1, 7);
                    strTare = Encoding.Default.GetString(bytes_weight, 9, 7);
                    lblProductWeight.Text = strWeight;
                    lblCurrentWeight.Text = strWeight;
                    lblTaraW.Text = strTare;
                    if (pModel != null)
                    {
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        // PRIMARY_UNIT "WT_kg" marks a weighed product. Its weight label is shown
                        // unless the conversion rule applies. Any other unit, or none, treats the
                        // product as counted and shows the quantity box.
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            // For example, with KGConver and psConver both "Y" and quantityStr
                            // 2.5, the box shows "2.5" read-only and focus moves to the delivery
                            // quantity. If quantityStr is 0, the live weight is shown instead.
                            if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                            {
                                lblProductWeight.Visible = false;
                                txtQuantity.Visible = true;
                                txtQuantity.Enabled = false;
                                txtQuantity.Text = quantityStr.ToString();
                                txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                                txtDeliveryQuantity.Focus();
                            }
                        }
                        else
                        {
                            //此处显示重量，变为隐藏状态，以为订单的产品是标品。
                            lblProductWeight.Visible = false;
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            txtQuantity.Focus();
                        }

                    }
                    else
                    {
                        if (dcModel != null)
                        {

                            lblProductName.Text = dcModel.PRODUCT_NAME;
                            lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();

                            // The dcModel branch tests SALE_UNIT rather than PRIMARY_UNIT for the
                            // same "WT_kg" decision.
                            if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {
                                if (KGConver.Equals("Y") && psConver.Equals("Y") && quantityStr > 0)
                                {
                                    lblProductWeight.Visible = false;
                                    txtQuantity.Visible = true;
                                    txtQuantity.Enabled = false;
                                    txtQuantity.Text = quantityStr.ToString();
                                    txtDeliveryQuantity.Focus();
                                }
                                else
                                {
                                    lblProductWeight.Visible = true;
                                    txtQuantity.Visible = false;
                                    txtDeliveryQuantity.Focus();
                                }
                            }
                            else
                            {
                                //此处显示重量，变为隐藏状态，以为订单的产品是标品。
                                if (!txtQuantity.Visible || !txtQuantity.Enabled)
                                {
                                    txtQuantity.Text = "";
                                    lblProductWeight.Visible = false;
                                    txtQuantity.Visible = true;
                                    txtQuantity.Enabled = true;
                                    txtQuantity.Focus();
                                }
                            }
                        }

                    }
                    // The customer screen gets the raw weight and tare, plus whichever value the
                    // operator sees: the quantity box text when it is visible, otherwise the
                    // product weight label.
                    if (subScreen == "1")
                    {
                        if (customerScreen != null)
                        {
                            customerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            string shwStr = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                            customerScreen.ShowPorductQuantity(shwStr);
                        }
                    }
                    else
                    {
                        if (subCustomerScreen != null)
                        {
                            subCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                            string shwStr = txtQuantity.Visible ? txtQuantity.Text : lblProductWeight.Text;
                            subCustomerScreen.ShowPorductQuantity(shwStr);
                        }
                    }
                    // Bits 1, 2 and 4 of the status byte light the stable, zero and tare
                    // indicators red. A clear bit sets the indicator back to white.
                    byte status = bytes_weight[0];

                    if ((status & 1) != 0)
                        clblStable.bColor = Color.Red;
                    else
                        clblStable.bColor = Color.White;

                    if ((status & 2) != 0)
                        clblZero.bColor = Color.Red;
                    else
                        clblZero.bColor = Color.White;

                    if ((status & 4) != 0)
                        clblTara.bColor = Color.Red;
                    else
                        clblTara.bColor = Color.White;

                   
                }
            }
            catch (Exception ex)
            {
                // Errors while updating controls are only logged, so the next reading tries again.
                createLog(ex);
            }
        }

        #endregion

    }
}
