/*
 * Drives an on-line sorting and delivery screen that loads one store's delivery order from an HTTP
 * API, shows its planned product lines, and reads live weight from a scale. When the form is
 * shown, it starts scale reading if weighing is enabled. For the "SG" scale type this is a
 * background thread that polls a native DLL every 100 ms and passes each reading to the UI thread;
 * other types go through a scale helper. It then loads the order, the lines already sorted and the
 * next box number, in that order, because each later request uses the document id that the order
 * load stores. The same data is mirrored to an optional customer-facing screen, and the product
 * list is sent to a light controller on a separate thread when a controller IP is configured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using MainProject;
using PosCommons;
using PosCommons.Moudule;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using PosCommons.UI;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.OperateIniFile;
using System.Drawing.Printing;
using PrintTemplate;
using PrintTemplate.Model;
using PrintTemplate.Template;
using NLog;
using MES.WMS.Common;
using Newtonsoft.Json.Linq;


namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
        /// <summary>
        /// 窗体导航类
        /// </summary>
        private OnLineNavigation formBase;

        /// <summary>
        /// 扫描基类
        /// </summary>
        private BaseForm formParent;

        /// <summary>
        /// Scale helper used for non-"SG" scale types; on exit it is released only if it is
        /// non-null.
        /// </summary>
        private ScaleHelpers sHelper;

        private string msg;

        public DeliveryPlanModel dpm = null;

        public ProductDeliveryPlanModel pdpm = null;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        //磅码dll
        private const string dll_name = "sg_pos_ad_dll.dll";

        //配送单
        private List<DeliveryItemDtlModel> dimList = null;

        //私有表头对象
        private DeliveryHeaderDtlModel headerM = null;

        /// <summary>
        /// Model instance created with the form; the methods here never read or assign it.
        /// </summary>
        AotuDeliveryModel dmodel = new AotuDeliveryModel();
        public string storeStatusId;
        public string productStoreTypeId;
        public string brandCode;
        List<DeliveryBoxModel> dbm = null;

        #region
        private string docId = string.Empty;
        /// <summary>
        /// 门店要货计划
        /// </summary>
        private List<StoreDeliveryCommandModel> sdcmList = null;
        /// <summary>
        /// 门店要货计划表头
        /// </summary>
        StoreDeliveryCommandModel sdcModel = null;
        /// <summary>
        /// 门店要货计划商品
        /// </summary>
        List<DeliveryCommandItemDtlModel> commandItems = null;
        /// <summary>
        /// 门店要货计划商品行
        /// </summary>
        DeliveryCommandItemDtlModel dcModel = null;
        /// <summary>
        /// 计划来源商品
        /// </summary>
        ProductModel pModel = null;
        /// <summary>
        /// 客显中调用方法
        /// </summary>
        PosCommons.CustomerScreen.OnLineSubScreenCustomerScreen onLineSubCustomerScreen = null;
        #endregion

        /// <summary>
        /// 选共计划列中选中行
        /// </summary>
        ProductModel productM = null;
        private string startTime = null;
        private string endTime = null;
        private decimal tWeight = 0;
        private int minquantity = 1;
        private int texts = 1;
        /// <summary>
        /// Box number to use next, starting at 1; YiBoxdata recalculates it from the server's
        /// highest box and the last sorted line.
        /// </summary>
        private int maxBox = 1;
        List<DeliveryHeaderPModel> headers = null;
        List<DeliveryItemPModel> items = null;
        List<DeliveryBModel> boxItems = null;

        /// <summary>
        /// 定时读称重线程
        /// </summary>
        private Thread threadScale = null;
        private bool quitFlag = false;
        private int lastStableTickCount = 0;		// 上次读到稳定重量的计数值
        private bool isPreviousStable = false;		// 上次读到的重量是否为稳定状态

        public string strWeight = "";
        public string strTare = "";

        private int pageS = 6;//发货清单一页显示的数据

        private int currentP = 1;//发货清单当前显示数据的一页

        private int pageT = 0;//发货清单页数

        private int pageSP = 15;//计划清单一页显示的数据

        private int currentPP = 1;//计划清单当前显示数据的一页

        private int pageTP = 0;//计划清单页数

        /// <summary>
        /// Scale id read from the System section of pos.ini next to the executable; it is sent as
        /// the scaleId query parameter on every API call here, and an empty value is sent as-is.
        /// </summary>
        private string scaleId = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "scaleId", "", @".\pos.ini");

        private string PSsingleChoose = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "PSsingleChoose", "", @".\pos.ini");//单独发货一个品多框是否弹出框选择
        /// <summary>
        /// Read once at construction from the Config section of pos.ini; the methods here don't
        /// read it.
        /// </summary>
        string subScreen = OperateIniFile.ReadIniData("Config", "subScreen", "", @".\pos.ini");//判断副屏是否显示

        /// <summary>
        /// Native scale calls; read_standard fills the caller's buffer and returns a status code
        /// that getweight compares with 0xf0.
        /// </summary>
        [DllImport(dll_name)]
        private static extern int read_standard(byte[] sbweight);
        [DllImport(dll_name)]
        private static extern int send_zero();
        [DllImport(dll_name)]
        private static extern int send_tare(string arg0);

        /// <summary>
        /// Set by whoever opens the form; the methods here don't read it.
        /// </summary>
        public string noCanle = "";//取消按钮是否可用
        public string urlNet = "";//接口域名

        private System.ComponentModel.IContainer components = null;

        private Panel panel1;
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
        private Panel panel5;
        private CheckBox cbCarryBox;
        private Panel panel3;
        private Label lblFacilityName;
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
        private Panel panel2;
        private Label lblStoreName;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private Label lblTaraW;
        private Label label1;
        private Label lblCurrentWeight;
        private Label label2;
        private Label label3;
        private DevExpress.XtraEditors.SimpleButton btnStartDelivery;
        private Label label9;
        private Label lblMessage;
        private Label lblDeliveryMessage;
        private DevExpress.XtraGrid.GridControl gcDataPlan;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDataPlan;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraEditors.SimpleButton btnAddProduct;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPDown;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPUP;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private Label lblChangeBoxMessage;
        private Panel panelProduct;
        private CircleLabel clblZero;
        private CircleLabel clblTara;
        private CircleLabel clblStable;
        private Label lblTare;
        private Label lblZero;
        private Label lblStable;
        private DevExpress.XtraEditors.TextEdit txtQuantity;
        private DevExpress.XtraEditors.SimpleButton btnWeightShortage;
        private DevExpress.XtraEditors.SimpleButton btnWeightCancel;
        private Label lblAmount;
        private Label label13;
        private Label lblPrice;
        private Label label14;
        private Label lblProductWeight;
        private Label label12;
        private Label lblProductName;
        private Label label10;
        private Label lblBoxDeviationMessage;
        private DevExpress.XtraEditors.SimpleButton btn_UpdateDelivery;
        private Label lblPlanName;
        private Label label4;
        private Label postingDate;
        private Label label5;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private Panel deleteType;
        private SoundButton Revoke;
        private SoundButton NotSingleReturn;
        private SoundButton SingleReturn;
        private Label label7;
        private DevExpress.XtraEditors.TextEdit txtDeliveryQuantity;
        private DevExpress.XtraSplashScreen.SplashScreenManager ssm;
        private Label lab_psmode;
        private Label label6;

        /// <summary>
        /// Parameterless form; formBase, formParent and urlNet stay unset, so API calls would go to
        /// relative paths.
        /// </summary>
        public OnLineAutoDeliveryForm()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bmf"></param>
        /// <param name="bf"></param>
        public OnLineAutoDeliveryForm(OnLineNavigation bmf, BaseForm bf, string Urlstr)
        {
            // Stores the navigation form, the parent form and the API base URL before the controls
            // are built; dpm and pdpm must still be assigned by the caller before the form is
            // shown, because data() reads their ids.
            formBase = bmf;
            formParent = bf;
            urlNet = Urlstr;
            InitializeComponent();
        }

        /// <summary>
        /// 退出当前界面，返回上一级界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Asks for confirmation, releases the scale in the way that matches how it was
            // started, closes the customer screen, disconnects the light controller and then
            // returns to a fresh navigation screen.
            if (MessageUtil.ShowMessageBox("您确定要退出[" + label9.Text + "]业务么?", "提示信息", MessageBoxButton.OKCancel) == DialogResult.OK)
            {
                try
                {
                    //杀线程释放资源
                    if (AttratiItem.scaleType == "SG")
                    {
                        // Stops the polling thread and waits for it to end, so no BeginInvoke
                        // arrives after the form is disposed.
                        killWeightThread();
                     }
                    else
                    {
                        if (sHelper != null)
                        {
                            sHelper.ReleaseResourse();
                        }
                    }
                    if (this.onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.CloseForm();
                    }
                    //断开plc连接
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        // Disconnects from the configured controller and sets the shared isNotOpen
                        // flag to true, which leaves the global state marked as not connected for
                        // the next screen.
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }

                    // The new navigation form is shown modally after hiding this one, so Close and
                    // Dispose run only once the user leaves that navigation screen.
                    OnLineNavigation onLine = new OnLineNavigation();
                    this.Hide();
                    onLine.ShowDialog();
                    Close();
                    Dispose();

                }
                catch (Exception ex)
                {
                    this.logger.Debug("自动分拣界面退出异常：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs before Shown; it creates the customer screen so that the later load steps can push
        /// data to it, and it shows the factory and plan names from dpm if that was assigned.
        /// </summary>
        private void OnLineAutoDeliveryForm_Load(object sender, EventArgs e)
        {
            try
            {
                deleteType.Visible = false;
                // The customer screen receives this form's title label text as its heading.
                onLineSubCustomerScreen = new PosCommons.CustomerScreen.OnLineSubScreenCustomerScreen();
                this.onLineSubCustomerScreen.LoadForm(this.label9.Text);

                //获取工厂门店信息
                if (dpm != null)
                {
                    lblFacilityName.Text = dpm.FACILITY_NAME;
                    lblPlanName.Text = "[" + dpm.DESCRIPTION + "]";
                }
            }
            catch (Exception exp)
            {
                MessageUtil.ShowMessageBox("加载数据失败，请稍后再试！", "提示信息");
                this.logger.Debug("load加载数据异常：" + exp.Message);
            }
        }

        /// <summary>
        /// 界面已打开
        /// </summary>
        private void OnLineAutoDeliveryForm_Shown(object sender, EventArgs e)
        {
            // Starts the scale first, then loads the order data; if the scale start throws, the
            // method returns and no order data is loaded.
            try
            {
                // Weighing is on unless IS_WEIGHT is exactly "N"; null, empty or any other value
                // turns it on.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                        logger.Info("自动配送称台品牌：" + AttratiItem.scaleType);
                    }
                    else
                    {
                        weight();
                    }
                }
                else
                {
                    // With weighing off, all four scale buttons are disabled, and the quantity
                    // must come from text entry instead.
                    this.btnTare.Enabled = false;
                    this.btnClearTare.Enabled = false;
                    this.btnWeight.Enabled = false;
                    this.btnFixedTare.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息");
                this.logger.Info("读取秤重量失败异常：" + ex.Message);
                return;
            }

            try
            {
                // data() sets sdcModel, which Yidata and YiBoxdata need for the document id, so
                // these calls must keep this order.
                data();//空框加载
                Yidata();//已分拣加载

                // Ensures the customer screen always gets a list, even when nothing was sorted
                // yet.
                if (dimList == null)
                {
                    dimList = new List<DeliveryItemDtlModel>();
                }
				
                // YiBoxdata reads dimList.LastOrDefault().BOX_ID, so it is called only when at
                // least one sorted line exists; with an empty list maxBox stays at its current
                // value.
                if (dimList.Count > 0)
                {
                    YiBoxdata();//已分拣箱数加载               
                }

                if (this.onLineSubCustomerScreen != null)
                {
                    // Passes the focused row handles so the customer screen can highlight the same
                    // rows as the two grids.
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                }

            }
            catch (Exception exp)
            {
                MessageUtil.ShowMessageBox("发货数据加载失败，请稍后再试！", "提示信息");
                this.logger.Debug("发货数据加载异常：" + exp.Message);
            }
        }

   
        /// <summary>
        /// Always stops any existing polling thread before starting a new one, so at most one
        /// thread reads the scale.
        /// </summary>
        private void getSgWeight()
		{
            killWeightThread();
            startWeightThread();
        }

        /// <summary>
        /// Sets quitFlag and blocks the caller until the loop sees it; because the loop sleeps 100
        /// ms between reads, the wait is usually about one poll plus the DLL call time.
        /// </summary>
        private void killWeightThread(){
            if (threadScale != null)
            {
                quitFlag = true;
                threadScale.Join();
            }
        }

        /// <summary>
        /// Resets the three indicators to white and the weight to 0.000 before polling, so stale
        /// values are not shown until the first reading arrives.
        /// </summary>
        private void startWeightThread() 
		{
            clblStable.bColor = System.Drawing.Color.White;
            clblZero.bColor = System.Drawing.Color.White;
            clblTara.bColor = System.Drawing.Color.White;
            lblProductWeight.Text = "0.000";

            // quitFlag must be cleared before the new thread starts, or its loop would exit at
            // once after a previous kill.
            quitFlag = false;
            threadScale = new Thread(WeightThread);
            threadScale.Start();
        }

        /// <summary>
        /// Polls the scale about ten times a second until quitFlag is set; the 100 ms sleep is the
        /// only throttle.
        /// </summary>
        private void WeightThread()
		{
            while (!quitFlag)
            {
                getweight();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs on the polling thread; any failure, including a bad status code, is only logged, so
        /// the loop goes on and the display keeps its last reading.
        /// </summary>
        private void getweight() 
		{
            // Fixed 50-byte buffer that the DLL fills; showWeight reads the flag byte at index 0,
            // the weight text at 1–7 and the tare text at 9–15.
            byte[] bytes_weight = new byte[50];
            try
            {
                int iRet = read_standard(bytes_weight);
                // Any return value other than 0xf0 is thrown as an exception carrying the code,
                // which the catch below logs, and the buffer is not shown.
                if (iRet != 0xf0)
                {
                    throw new Exception(iRet.ToString());
                }
                showWeight(bytes_weight);
            }
            catch (Exception ex)
			{
                this.logger.Info("getweight异常：" + ex.Message);
            }
        }
      
        delegate void handleShowWeight(byte[] bytes_weight);
        /// <summary>
        /// Called from the polling thread; it re-posts itself to the UI thread and then updates the
        /// weight, tare, the current product's labels, the customer screen and the three status
        /// indicators.
        /// </summary>
        private void showWeight(byte[] bytes_weight)
		{
            try
            {
                if (this.InvokeRequired)
                {
                    // BeginInvoke is asynchronous, so the polling thread does not wait for the UI;
                    // the same buffer object is passed to the UI call.
                    this.BeginInvoke(new handleShowWeight(showWeight), bytes_weight);
                }
                else
                {
                    // Decodes 7 bytes from offset 1 as the weight text and 7 bytes from offset 9
                    // as the tare text, using the system's default code page; these strings are
                    // shown as they are, with no number parsing.
                    strWeight = System.Text.Encoding.Default.GetString(bytes_weight, 1, 7);
                    strTare = System.Text.Encoding.Default.GetString(bytes_weight, 9, 7);
                    lblProductWeight.Text = strWeight;
                    lblCurrentWeight.Text = strWeight;
                    lblTaraW.Text = strTare;
                    // A product chosen from the plan (pModel) takes priority; otherwise the
                    // current command line dcModel is used, which after loading is the last line
                    // parsed by queryOrderData.
                    if (pModel != null)
                    {
                        lblProductName.Text = pModel.PRODUCT_NAME;
                        lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE ?? 0, 2).ToString();
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            this.lblProductWeight.Visible = true;
                            this.txtQuantity.Visible = false;
                            this.txtDeliveryQuantity.Focus();
                        }
                        else
                        {
                            this.lblProductWeight.Visible = false;
                            this.txtQuantity.Visible = true;
                            this.txtQuantity.Enabled = true;
                            this.txtQuantity.Focus();
                        }
                    }
                    else
                    {
                        // For a product sold by "WT_kg" the scale weight label is shown and the
                        // delivery quantity box gets focus; any other unit shows the quantity text
                        // box instead.
                        if (dcModel != null)
                        {
                            lblProductName.Text = dcModel.PRODUCT_NAME;
                            lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE ?? 0, 2).ToString();
                            if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {
                                this.lblProductWeight.Visible = true;
                                this.txtQuantity.Visible = false;
                                this.txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                // Clears the quantity text only when the box is switching from
                                // hidden to visible, so a value being typed is not wiped by each
                                // 100 ms refresh.
                                if (!this.txtQuantity.Visible)
                                {
                                    txtQuantity.Text = "";
                                }
                                this.lblProductWeight.Visible = false;
                                this.txtQuantity.Visible = true;
                                this.txtQuantity.Enabled = true;
                                this.txtQuantity.Focus();
                            }
                        }
                    }
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                        // The customer screen shows whichever quantity is on display: the typed
                        // quantity for counted items, or the scale weight for weighed ones.
                        string quantity = (this.txtQuantity.Visible ? this.txtQuantity.Text : this.lblProductWeight.Text);
                        onLineSubCustomerScreen.ShowPorductQuantity(quantity);
                    }
                    // Each indicator is red when its bit is set and white otherwise: bit value 1
                    // drives the stable light, 2 the zero light and 4 the tare light; for example,
                    // a flag byte of 5 lights stable and tare.
                    byte flag = bytes_weight[0];
                    if ((flag & 1) != 0)
                        clblStable.bColor = System.Drawing.Color.Red;
                    else
                        clblStable.bColor = System.Drawing.Color.White;

                    if ((flag & 2) != 0)
                        clblZero.bColor = System.Drawing.Color.Red;
                    else
                        clblZero.bColor = System.Drawing.Color.White;

                    if ((flag & 4) != 0)
                        clblTara.bColor = System.Drawing.Color.Red;
                    else
                        clblTara.bColor = System.Drawing.Color.White;
                }
            }
            catch (Exception ex)
            {
                this.logger.Info("showWeight异常：" + ex.Message);
            }
        }
        
		#region
        /// <summary>
        /// 加载订单数据
        /// </summary>
        private void data()
        {
            // Requests the order for this store plan, scale and product plan; dpm or pdpm being
            // null throws here, and the exception is logged and rethrown to the Shown handler,
            // which shows a load failure message.
            try
            {
                gcDataPlan.DataSource = null;
                var url = urlNet + "api/system/factory/delivery/selectPsDoc?storePlanId=" + dpm.DELIVERY_PLAN_ID + "&scaleId=" + scaleId + "&productPlanId=" + pdpm.PLAN_ID;
                string respContent = MainProject.RestClient.getHttp(url);

                JObject jo = (JObject)JsonConvert.DeserializeObject(respContent);
                var msg = jo["msg"].ToString();
                // Success is a substring check on "msg", so any message containing "success"
                // counts; otherwise the server's message is shown and the grids stay empty.
                if (msg.Contains("success"))
                {
                    queryOrderData(jo);

                }
                else
                {
                    MessageUtil.ShowMessageBox(msg, "提示信息");
                }
            }
            catch (Exception ex)
            {
                this.logger.Debug("data异常：" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 加载订单数据
        /// </summary>
        public void queryOrderData(JObject jo)
        {
            // Parses the "data" object into the store header (sdcModel) and the planned lines
            // (commandItems), fills the labels and grid, and starts sending the product list to
            // the controller; any parse error shows a network error message and is logged, not
            // rethrown.
            try
            {
                // A missing "data" key, or a missing key read below such as "docId", throws a
                // NullReferenceException that is handled by the catch at the end.
                JObject rss = JObject.Parse(jo["data"].ToString());
                List<StoreDeliveryCommandModel> sdcmList = new List<StoreDeliveryCommandModel>();
                // sdcModel is replaced with a new object on every call, even when the data object
                // is empty, so later steps always see a non-null header.
                sdcModel = new StoreDeliveryCommandModel();
                if (rss != null && rss.Count > 0)
                {
                    StoreDeliveryCommandModel sdcm = new StoreDeliveryCommandModel();
                    if (!string.IsNullOrEmpty(rss["docId"].ToString()))
                    {
                        sdcm.DOC_ID = rss["docId"].ToString();
                        sdcModel.DOC_ID = rss["docId"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rss["storeName"].ToString()))
                    {
                        sdcm.STORE_NAME = rss["storeName"].ToString();//门店名称_ID                        
                        lblStoreName.Text = rss["storeName"].ToString();//显示门店名称_ID
                        // The store name is split on both '(' and ','; parts 0, 2 and 3 are taken
                        // as name, status and brand, so fewer than four parts throws and the whole
                        // load ends in the error message.
                        Char[] split = {'(',','};//支持多分隔符
                        string[] getStrings = rss["storeName"].ToString().Split(split);
                        //门店名称+门店ID+门店营业状态+品牌
                        sdcModel.BRAND_NAME = getStrings[3].ToString();    
                        sdcModel.STORE_NAME = getStrings[0].ToString();//门店

                        // Only the exact text "营业中" marks the store as open; every other status
                        // value is stored as closed.
                        if (getStrings[2].ToString() == "营业中")//门店状态
                        {
                            sdcModel.STORE_STATUS_ID = "OPEN";
                        }
                        else
                        {
                            sdcModel.STORE_STATUS_ID = "ClOSE";
                        }
                    }
                    if (!string.IsNullOrEmpty(rss["factoryName"].ToString()))
                    {
                        lblFacilityName.Text = rss["factoryName"].ToString();//工厂名称
                    }
                    if (!string.IsNullOrEmpty(rss["storeId"].ToString()))
                    {
                        sdcModel.PRODUCT_STORE_ID = rss["storeId"].ToString();//发货工厂
                    }
                    if (!string.IsNullOrEmpty(rss["postingDate"].ToString()))
                    {
                        // The posting date is parsed with the current culture; an unparsable value
                        // throws and ends the load.
                        sdcModel.POSTING_DATE = Convert.ToDateTime(rss["postingDate"].ToString());//发货日期
                        postingDate.Text = Convert.ToDateTime(rss["postingDate"].ToString()).ToString("yyyy-MM-dd");
                    }
                    if (!string.IsNullOrEmpty(rss["geoName"].ToString()))
                    {
                        sdcModel.GEO_NAME = rss["geoName"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rss["psMode"].ToString()))
                    {
                        // Keeps only the part after the first '-', e.g. "A-B" gives "B"; a value
                        // without '-' throws an index error.
                        sdcModel.PS_MODE = rss["psMode"].ToString().Split('-')[1].ToString();
                        lab_psmode.Text = sdcModel.PS_MODE;
                    }

                    // Parsed as an array; every item must carry all the keys read below, since a
                    // missing key throws rather than being skipped.
                    JArray items = JArray.Parse(rss["items"].ToString());
                    this.commandItems = new List<DeliveryCommandItemDtlModel>();
                    if (items.Count > 0)
                    {
                        foreach (JObject item in items)
                        {
                            // The field dcModel is reused for each line, so after the loop it
                            // points at the last line, which showWeight then displays when no plan
                            // product is selected.
                            dcModel = new DeliveryCommandItemDtlModel();
                            if (!string.IsNullOrEmpty(item["productId"].ToString()))
                            {
                                dcModel.PRODUCT_ID = item["productId"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["productName"].ToString()))
                            {
                                dcModel.PRODUCT_NAME = item["productName"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["primaryUnit"].ToString()))
                            {
                                dcModel.PRIMARY_UNIT = item["primaryUnit"].ToString();
                            }
                            if (!string.IsNullOrEmpty(item["quantity"].ToString()))
                            {
                                dcModel.QUANTITY = Convert.ToDecimal(item["quantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["minorQuantity"].ToString()))
                            {
                                dcModel.MINOR_QUANTITY = Convert.ToDecimal(item["minorQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["yhQuantity"].ToString()))
                            {
                                dcModel.YH_QUANTITY = Convert.ToDecimal(item["yhQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["deliveryQuantity"].ToString()))
                            {
                                dcModel.DELIVERY_QUANTITY = Convert.ToDecimal(item["deliveryQuantity"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["boxId"].ToString()))
                            {
                                dcModel.BOX_ID = Convert.ToInt32(item["boxId"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["lineNo"].ToString()))
                            {
                                dcModel.LINE_NO = Convert.ToInt32(item["lineNo"].ToString());
                            }
                            if (!string.IsNullOrEmpty(item["docId"].ToString()))
                            {
                                dcModel.DOC_ID = item["docId"].ToString();
                            }
                            if(!string.IsNullOrEmpty(item["tare"].ToString()))
                            {
                                dcModel.TARE = Convert.ToDecimal(item["tare"].ToString());
                            }
                            // SIGN records whether the line already carries a scale id; an empty
                            // or missing-value scaleId gives false.
                            if (!string.IsNullOrEmpty(item["scaleId"].ToString()))
                            {
                                dcModel.SIGN = true;
                            }
                            else
                            {
                                dcModel.SIGN = false;
                            }
                            //计量单位
                            if (!string.IsNullOrEmpty(item["primaryUnit"].ToString()))
                            {
                                dcModel.SALE_UNIT = item["primaryUnit"].ToString();
                            }

                            // An empty price becomes 0, so price labels show 0 rather than blank.
                            if (!string.IsNullOrEmpty(item["price"].ToString()))
                            {
                                dcModel.DELIVERY_PRICE = Convert.ToDecimal(item["price"].ToString());
                            }
                            else
                            {
                                dcModel.DELIVERY_PRICE = 0;
                            }

                            commandItems.Add(dcModel);

                        }
                        // The grid is bound to the same list object that is passed to the
                        // controller thread and the customer screen, so all three see later edits
                        // to its items.
                        gcDataPlan.DataSource = this.commandItems;
                        LogHelpler.WriteLog("AutoDeliveryForm controllIp" + AttrClass.controllerIp);
                        if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                        {
                            //发送商品品项
                            System.Threading.Thread t = new System.Threading.Thread(SendProductList);
                            // The product list is sent on its own thread so a slow controller does
                            // not block the UI; it only happens when a controller IP is configured
                            // and there is at least one line.
                            t.Start(this.commandItems);
                        }
                    }
                    else
                    {
                        gcDataPlan.DataSource = null;
                    }

                    // The store text is pushed to the customer screen only after the labels are
                    // set, so it shows the same name as this form.
                    if (onLineSubCustomerScreen != null)
                    {
                        if (sdcModel != null)
                        {
                            onLineSubCustomerScreen.StoreData(lblStoreName.Text);
                        }
                    }
                }
                else
                {
                    // An empty data object clears the customer screen's store text and tells the
                    // operator there is no order to deliver.
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.StoreData("");
                    }
                    MessageUtil.ShowMessageBox("无自动配送门店要货信息,请退出!", "提示信息");
                }
            }
            catch (Exception ex)
            {
                // Shown for any failure while parsing or binding, including a bad response format,
                // not only for network errors.
                MessageUtil.ShowMessageBox("网络异常，请稍后再试！", "提示信息");
                this.logger.Error("失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 加载订单已分拣数据
        /// </summary>
        private void Yidata()
        {
            // Loads the lines already sorted for this document and scale; it does nothing if no
            // order header was loaded, and its errors are shown and logged here instead of being
            // passed up.
            try
            {
                gcData.DataSource = null;
                if (sdcModel == null)
                {
                    return;
                }
                // The document id comes from the order loaded by data(); if the response had no
                // docId it is null and is sent as an empty parameter.
                var url = urlNet + "api/system/factory/delivery/selectUsedPsItems?docId=" + sdcModel.DOC_ID + "&scaleId=" + scaleId;
                string respContent = MainProject.RestClient.getHttp(url);
                JObject jo = (JObject)JsonConvert.DeserializeObject(respContent);
                var msg = jo["msg"].ToString();
                if (msg.Contains("success"))
                {

                    queryYiData(jo);

                }
                else
                {
                    MessageUtil.ShowMessageBox(msg, "提示信息");
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("已分拣数据加载失败，请稍后再试！", "提示信息");
                this.logger.Debug("已分拣数据加载异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 加载已分拣箱数
        /// </summary>
        private void YiBoxdata()
        {
            // Sets maxBox by comparing the server's highest box id for this document and scale
            // with the box id of the last sorted line; errors are only logged.
            try
            {
                if (sdcModel == null)
                {
                    return;
                }
                var url = urlNet + "api/system/factory/delivery/getMaxBox?docId=" + sdcModel.DOC_ID + "&scaleId=" + scaleId;
                string respContent = MainProject.RestClient.getHttp(url);
                JObject jo = (JObject)JsonConvert.DeserializeObject(respContent);
                var msg = jo["msg"].ToString();
                if (msg.Contains("success"))
                {
                    // An empty JSON array is checked as a string first, so an empty result leaves
                    // maxBox unchanged.
                    if (jo["data"].ToString() != "[]")
                    {
                        JArray ja = JArray.Parse(jo["data"].ToString());
                        if (ja != null && ja.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ja[0]["boxId"].ToString()))
                            {
                                int boxs = Convert.ToInt32(ja[0]["boxId"].ToString());
                                // If the server's highest box equals the last sorted line's box,
                                // that box is taken as in use and the next number is chosen; e.g.
                                // server 3 and last line box 3 gives maxBox 4.
                                if (boxs == dimList.LastOrDefault().BOX_ID)
                                {
                                    maxBox = (dimList.LastOrDefault().BOX_ID ?? 1) + 1;
                                }
                                else
                                {
                                    // If they differ, the last line's box is reused; e.g. server 5
                                    // and last line box 3 gives maxBox 3, and a null box id gives
                                    // 1.
                                    maxBox = dimList.LastOrDefault().BOX_ID ?? 1;
                                }

                            }
                        }
                    }
                }
                else
                {
                    MessageUtil.ShowMessageBox(msg, "提示信息");
                    return;
                }
            }
            catch (Exception ex)
            {
                // Failures here leave maxBox at its previous value, which is 1 on a first load.
                this.logger.Debug("已分拣框数异常：" + ex.Message);
            }
        }
		#endregion
    }
}
