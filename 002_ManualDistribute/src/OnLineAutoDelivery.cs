/*
 * Runs an online automatic-delivery screen that pairs a weighing scale with a delivery order for
 * one store. When the form is first shown, it starts reading the scale. It then restores the last
 * session from data.txt in the application base directory; if that file is empty, it asks the
 * server for the delivery document instead. For the SG scale type, a background thread polls the
 * native scale library about every 100 ms. Each reading is handed to the UI thread, which updates
 * the weight, tare, product and status-lamp displays. ObtainTemporaryTable and saveProduct share
 * the fields dimList, dcModel, commandItems, dbm, sdcmList and tWeight, and both use the same JSON
 * keys, so whatever saveProduct writes is what the next start restores.
 */
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.CommonMethod;
using PosCommons.CustomerScreen;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Moudule;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using PrintTemplate.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MES.WMS.Common;
using MES.WMS.Common.SPMES_PTL_API;
using DeliveryCommandItemDtlModel = PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;


namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        #region 声明

        private OnLineNavigation formBase;
        private BaseForm formParent;
        private ScaleHelpers sHelper;
        public string storeStatusId;
        public string productStoreTypeId;
        public string brandCode;

        /// <summary>
        /// Native scale functions. read_standard fills a caller-supplied byte buffer, which
        /// showWeight then parses by fixed offsets.
        /// </summary>
        const string dll_name = "sg_pos_ad_dll.dll";
        [DllImport(dll_name, CharSet = CharSet.Ansi)]
        static extern int read_standard(Byte[] sbweight);
        [DllImport(dll_name, CharSet = CharSet.Ansi)]
        static extern int send_zero();
        [DllImport(dll_name, CharSet = CharSet.Ansi)]
        static extern int send_tare(String arg0);
        private String msg;
        /// <summary>
        /// Win32 INI-file access through kernel32.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Set by the caller before the form is shown. Load reads FACILITY_NAME and DESCRIPTION
        /// from it, and data() uses DELIVERY_PLAN_ID from it, so data() fails into its catch block
        /// when it is null.
        /// </summary>
        public DeliveryPlanModel dpm = null;

        /// <summary>
        /// Supplies PLAN_ID as the productPlanId query value in data(); it must be set before
        /// data() runs.
        /// </summary>
        public ProductDeliveryPlanModel pdpm = null;

        /// <summary>
        /// 日志
        /// </summary>
        private NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 订单信息
        /// </summary>
        private List<DeliveryItemDtlModel> dimList = null;
        private DeliveryHeaderDtlModel headerM = null;
        private AotuDeliveryModel dmodel = new AotuDeliveryModel();
        private List<DeliveryBoxModel> dbm = null;

        private string docId = string.Empty;

        //订单命令
        private List<StoreDeliveryCommandModel> sdcmList = null;
        private StoreDeliveryCommandModel sdcModel = null;
        private List<DeliveryCommandItemDtlModel> commandItems = null;
        private DeliveryCommandItemDtlModel dcModel = null;
        private ProductModel pModel = null;

        private OnLineSubScreenCustomerScreen onLineSubCustomerScreen = null;

        ProductModel productM = null;

        private String startTime = null;
        private String endTime = null;
        /// <summary>
        /// Tare weight of the current session. It is restored from the cached tareWeight key and
        /// written back by saveProduct; an empty cached value becomes 0.
        /// </summary>
        private decimal tWeight = 0.0M;
        private int minquantity = 1;

        private int texts = 1;
        private int maxBox = 1;
        private List<DeliveryHeaderPModel> headers = null;
        private List<DeliveryItemPModel> items = null;
        private List<DeliveryBModel> boxItems = null;

        //-------------------------------------称台评判相关 begin

        /// <summary>
        /// 称台接收数据，线程
        /// </summary>
        private Thread threadScale = null;
        /// <summary>
        /// Stop signal for WeightThread. The loop checks it before each poll, killWeightThread sets
        /// it, and startWeightThread clears it before starting a new thread.
        /// </summary>
        private bool quitFlag = false;
        private int lastStableTickCount = 0;
        private bool isPreviousStable = false;
        /// <summary>
        /// Raw weight text taken from bytes 1 to 7 of the last scale buffer. It is written only on
        /// the UI thread inside showWeight.
        /// </summary>
        public string strWeight = "";
        public string strTare = "";

        //-------------------------------------称台评判相关 end

        //------------------------------------------最后显示页面数据
        private int pageS = 6;
        private int currentP = 1;
        private int pageT = 0;

        private int pageSP = 15;
        private int currentPP = 1;
        private int pageTP = 0;


        //-----------------------------------------

        private string scaleId = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");
        /// <summary>
        /// Like the neighbouring settings, read from .\pos.ini relative to the current directory
        /// when the form is constructed.
        /// </summary>
        private string PSsingleChoose = OperateIniFile.ReadIniData("System", "PSsingleChoose", "", ".\\pos.ini");

        private string subScreen = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("Config", "subScreen", "", ".\\pos.ini");

        /// <summary>
        /// Passed to the server as text in data() without being parsed here.
        /// </summary>
        private string maxDiffTime = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "maxDiffTime", "", ".\\pos.ini");

        private string maxWcWeight = PosCommons.OperateIniFile.OperateIniFile.ReadIniData("System", "maxWcWeight", "", ".\\pos.ini");
        public String noCanle = ""; //是否允许撤销
        public String urlNet = "";
        #endregion

        #region 控件

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private GridControl gcData;
        private GridView gvData;
        private GridColumn gridColumn7;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private SimpleButton btnOrderInvalid;
        private SimpleButton btnWeight;
        private SimpleButton btnTare;
        private SimpleButton btnFixedTare;
        private SimpleButton btnPrint;
        private SimpleButton btnChoiceProductDelete;
        private SimpleButton btnDeleteAllProduct;
        private SimpleButton btnClearTare;
        private SimpleButton btnComplete;
        private SimpleButton btnPlanPDown;
        private SimpleButton btnPlanPUp;
        private Panel panel5;
        private CheckBox cbCarryBox;
        private Panel panel3;
        private Label lblFacilityName;
        private SimpleButton btn_0;
        private SimpleButton btn_00;
        private SimpleButton btn_point;
        private SimpleButton btn_1;
        private SimpleButton btn2;
        private SimpleButton btn_3;
        private SimpleButton btnConfirm;
        private SimpleButton btn_4;
        private SimpleButton btn_5;
        private SimpleButton btn_6;
        private SimpleButton btnBack;
        private SimpleButton btn_7;
        private SimpleButton btn_8;
        private SimpleButton btn_9;
        private SimpleButton btnClear;
        private Panel panel2;
        private Label lblStoreName;
        private SimpleButton btnReturn;
        private Label lblTaraW;
        private Label label1;
        private Label lblCurrentWeight;
        private Label label2;
        private Label label3;
        private SimpleButton btnStartDelivery;
        private Label label9;
        private Label lblMessage;
        private Label lblDeliveryMessage;
        private GridControl gcDataPlan;
        private GridView gvDataPlan;
        private GridColumn gridColumn1;
        private SimpleButton btnAddProduct;
        private SimpleButton btnDeliveryPDown;
        private SimpleButton btnDeliveryPUP;
        private GridColumn gridColumn6;
        private Label lblChangeBoxMessage;
        private Panel panelProduct;
        private CircleLabel clblZero;
        private CircleLabel clblTara;
        private CircleLabel clblStable;
        private Label lblTare;
        private Label lblZero;
        private Label lblStable;
        private TextEdit txtQuantity;
        private SimpleButton btnWeightShortage;
        private SimpleButton btnWeightCancel;
        private Label lblAmount;
        private Label label13;
        private Label lblPrice;
        private Label label14;
        private Label lblProductWeight;
        private Label label12;
        private Label lblProductName;
        private Label label10;
        private Label lblBoxDeviationMessage;
        private SimpleButton btn_UpdateDelivery;
        private Label lblPlanName;
        private Label label4;
        private Label postingDate;
        private Label label5;
        private SimpleButton simpleButton1;
        private Panel deleteType;
        private SoundButton Revoke;
        private SoundButton NotSingleReturn;
        private SoundButton SingleReturn;
        private Label label7;
        private TextEdit txtDeliveryQuantity;
        private SplashScreenManager ssm;
        private Label lab_psmode;
        private Label label6;

        #endregion

        #region 初始化方法绑定，取消方法绑定

        public OnLineAutoDelivery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// urlNet is prefixed directly to "api/system/..." in data() with no separator added, so it
        /// has to end with a slash.
        /// </summary>
        public OnLineAutoDelivery(OnLineNavigation bmf, BaseForm bf, string Urlstr)
        {
            this.formBase = bmf;
            this.formParent = bf;
            this.urlNet = Urlstr;
            InitializeComponent();
        }
        /// <summary>
        /// 系统返回键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Nothing is torn down unless the operator confirms with OK; Cancel leaves the form
            // running.
            if (MessageUtil.ShowMessageBox("您确定要退出[" + label9.Text + "]业务么?", "提示信息",
                PosCommons.UI.MessageBoxButton.OKCancel, 0) == DialogResult.OK)
            {
                try
                {    //退出时，关闭线程称重
                    // The SG scale is stopped by ending its polling thread, which blocks until the
                    // current read finishes; other scale types release their resources through
                    // sHelper instead.
                    if (AttratiItem.scaleType == "SG")
                    {
                        killWeightThread();
                    }
                    else
                    {
                        if (sHelper != null)
                        {
                            sHelper.ReleaseResourse();
                        }
                    }
                    //调取线上线下副屏界面
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.CloseForm();
                    }
                    // The controller connection is dropped only when an address is configured, and
                    // the shared isNotOpen flag is set so other code sees that no controller is
                    // open.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))//关闭之前，把该盒子的灯关闭
                    {
                        SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        //修改控制器全局变量
                        AttrClass.isNotOpen = true; //盒子不存在
                    }
                    //添加默认设置返回首页界面
                    OnLineNavigation on2 = new OnLineNavigation();
                    // The new navigation form runs modally while this form is hidden, so Close and
                    // Dispose only run after that dialog has returned.
                    this.Hide();
                    on2.ShowDialog();
                    this.Close();
                    this.Dispose();
                }
                catch (Exception ex)
                {
                    // A failure anywhere in the shutdown sequence is logged only, and the steps
                    // after the failing one are skipped.
                    logger.Debug("自动分拣界面退出异常：" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLineAutoDeliveryForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Creates and loads the customer screen before any data is loaded, because Shown
                // and showWeight push data to it whenever it is non-null.
                deleteType.Visible = false;
                //初始化客户显示界面
                onLineSubCustomerScreen = new OnLineSubScreenCustomerScreen();
                onLineSubCustomerScreen.LoadForm(this.label9.Text);

                // Shows the plan's facility and description when a plan was supplied.
                // ObtainTemporaryTable later overwrites the facility label from the cached store
                // command.
                if (dpm != null)
                {
                    this.lblFacilityName.Text = dpm.FACILITY_NAME;
                    this.lblPlanName.Text = "[" + dpm.DESCRIPTION + "]";
                }
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("加载数据失败，请稍后再试！", "提示信息", 5);
                logger.Debug("load加载数据异常：" + ex.Message);
                return;
            }
        }
        /// <summary>
        /// 加载秤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLineAutoDeliveryForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The scale starts when IS_WEIGHT is null, empty, or any value other than "N".
                // With "N", the four scale buttons are disabled and no reading is taken.
                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                {
                    if (AttratiItem.scaleType == "SG")
                    {
                        getSgWeight();
                        logger.Info("自动配送称台品牌：" + PosCommons.Model.Temp.AttratiItem.scaleType);
                    }
                    else
                    {
                        weight();
                    }
                }
                else
                {
                    btnTare.Enabled = false;
                    btnClearTare.Enabled = false;
                    btnWeight.Enabled = false;
                    btnFixedTare.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                PosCommons.UI.MessageUtil.ShowMessageBox("读取秤重量失败,请检查.", "提示信息", 5);
                logger.Info("读取秤重量失败异常：" + ex.Message);
                // A scale start-up failure returns before the cache or server data is loaded, so
                // the grids stay empty.
                return;
            }

            try
            {
                //读取缓存文件中是否有数据                
                String dataPath = AppDomain.CurrentDomain.BaseDirectory + "data.txt";
                if (!File.Exists(dataPath))
                {
                    File.Create(dataPath).Close();
                }
                string readXmlProduct = "";
                using (StreamReader reader = new StreamReader(dataPath))
                {
                    // Only the first line is read. This is enough because saveProduct writes the
                    // whole session as one single-line JSON string.
                    readXmlProduct = reader.ReadLine();
                }
                if (!string.IsNullOrEmpty(readXmlProduct))
                {
                    // NUL characters are removed first. A line that is only NULs or blanks is
                    // treated as no cache, and the order is fetched from the server.
                    readXmlProduct = readXmlProduct.Replace("\0", "");
                    if (readXmlProduct.Trim() != "")
                    {
                        ObtainTemporaryTable(readXmlProduct);
                    }
                    else
                    {
                        data();
                    }
                }
                else
                {
                    data();
                }
                //线上副屏类型
                if (onLineSubCustomerScreen != null)
                {
                    //当前发货数据
                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                    //当前订单数据
                    onLineSubCustomerScreen.PlanBindData(commandItems, gvDataPlan.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by ObtainTemporaryTable end up here, and the operator sees
                // one generic load-failure message.
                PosCommons.UI.MessageUtil.ShowMessageBox("发货数据加载失败，请稍后再试！", "提示信息", 5);
                logger.Debug("发货数据加载异常：" + ex.Message);
            }
        }

        #endregion


        //获取临时表数据
        private void ObtainTemporaryTable(string readXmlProduct)
        {
            try
            {
                // Each of the keys currentDeliveryItem, deliveryCommItems, box, storeCommList,
                // items and tareWeight must be present. A missing key makes the indexer return
                // null, so ToString throws, the error is logged, and it is rethrown to the Shown
                // handler.
                String jsonstr = readXmlProduct.ToString();
                JObject jo = (JObject)JsonConvert.DeserializeObject(jsonstr);
                String str = jo["currentDeliveryItem"].ToString();
                dcModel = JsonConvert.DeserializeObject<DeliveryCommandItemDtlModel>(str);
                str = jo["deliveryCommItems"].ToString();
                commandItems = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(str);
                str = jo["box"].ToString();
                dbm = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(str);
                str = jo["storeCommList"].ToString();
                sdcmList = JsonConvert.DeserializeObject<List<StoreDeliveryCommandModel>>(str);
                if (sdcmList != null)
                {
                    // Only the first store command supplies the store header shown on screen.
                    sdcModel = sdcmList[0];
                    // Any status other than "OPEN" is shown as closed. For example,
                    // STORE_STATUS_ID "OPEN" with name A, type T and brand B displays
                    // "A(T,营业中,B)".
                    if (sdcModel.STORE_STATUS_ID == "OPEN")
                    {
                        storeStatusId = "营业中";
                    }
                    else
                    {
                        storeStatusId = "歇业中";
                    }
                    lblStoreName.Text = sdcModel.STORE_NAME + "("
                        + sdcModel.PRODUCT_STORE_TYPE_ID + "," + storeStatusId + "," + sdcModel.BRAND_NAME
                        + ")";
                    lblFacilityName.Text = sdcModel.FACTORY_NAME.ToString();
                    lab_psmode.Text = sdcModel.PS_MODE.ToString();
                    // 线上副屏显示，显示门店名称
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.StoreData(sdcModel.STORE_NAME);
                    }
                    // The posting date is shown as yyyy-MM-dd, or cleared when the cached value is
                    // null.
                    if (!sdcModel.POSTING_DATE.HasValue)
                    {
                        postingDate.Text = "";
                    }
                    else
                    {
                        postingDate.Text = Convert.ToDateTime(sdcModel.POSTING_DATE).ToString("yyyy-MM-dd");
                    }

                }
                str = jo["items"].ToString();
                dimList = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(str);
                str = jo["tareWeight"].ToString();
                // Example: tareWeight 1.25 gives tWeight 1.25M, and an empty string gives 0.
                tWeight = string.IsNullOrEmpty(str) ? (decimal)0.0 : (decimal)Convert.ToDecimal(str);
                gcData.DataSource = dimList;
                // Focuses the last delivered item so the newest entry is current; with an empty
                // list, the handle becomes -1.
                this.gvData.FocusedRowHandle = gvData.RowCount - 1;
                gcDataPlan.DataSource = commandItems;
                deliveryData();
            }
            catch (Exception e)
            {
                // The exception is logged through createLog and then rethrown, so the caller still
                // sees the failure.
                createLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Copies the six session fields into dmodel and serializes them into the keys that
        /// ObtainTemporaryTable reads back. The default single-line JSON output keeps the whole
        /// session on the first line.
        /// </summary>
        public void saveProduct()
        {
            // dmodel is initialised at declaration, so this only matters if it has been set to
            // null elsewhere.
            if (dmodel == null)
            {
                dmodel = new AotuDeliveryModel();
            }
            dmodel.items = dimList;
            dmodel.currentDeliveryItem = dcModel;
            dmodel.deliveryCommItems = commandItems;
            dmodel.box = dbm;
            dmodel.storeCommList = sdcmList;
            dmodel.tareWeight = tWeight;
            //序列化
            string jsonstr = JsonConvert.SerializeObject(dmodel);
            //设置缓存文件位置
            string dataPath = AppDomain.CurrentDomain.BaseDirectory + "data.txt";
            // StreamWriter with only a path overwrites data.txt, so the file always holds just the
            // latest snapshot.
            using (StreamWriter writer = new StreamWriter(dataPath))
            {
                writer.WriteLine(jsonstr);
            }
        }

        #region 获取称台显示重量

        private void getSgWeight()
        {
            // Stopping any existing thread first ensures only one thread polls the scale at a
            // time.
            killWeightThread();//关闭线程
            startWeightThread();//开启线程

        }

        private void killWeightThread()
        {
            // threadScale is not cleared after Join. A second call sets the flag again and joins a
            // thread that has already ended, which returns at once.
            if (threadScale != null)
            {
                quitFlag = true;
                // Join blocks the caller until the loop notices quitFlag, which takes up to one
                // 100 ms sleep plus the current read.
                threadScale.Join();
            }
        }

        private void startWeightThread()
        {

            // The status lamps and weight display are reset before polling starts, so stale values
            // are not shown before the first reading arrives.
            clblStable.bColor = Color.White;
            clblZero.bColor = Color.White;
            clblTara.bColor = Color.White;
            lblProductWeight.Text = "0.000";

            // Must be cleared before Start. killWeightThread leaves it true, and the new loop
            // would otherwise exit on its first check.
            quitFlag = false;
            threadScale = new Thread(WeightThread);
            threadScale.Start();
        }

        private void WeightThread()
        {
            while (!quitFlag)
            {
                // A failed read only logs and the loop goes on, so the scale is retried about ten
                // times a second until quitFlag is set.
                getweight();
                Thread.Sleep(100);
            }
        }

        private void getweight()
        {
            // A fresh 50-byte buffer is used for each read, so the buffer passed to BeginInvoke is
            // never overwritten by the next poll.
            byte[] bytes_weight = new byte[50];
            try
            {
                int ret = read_standard(bytes_weight);
                // Any return value other than 240 is turned into an exception carrying that code.
                // It is logged below, and that tick's display update is skipped.
                if (ret != 240) throw new Exception(ret.ToString());
                showWeight(bytes_weight);
            }
            catch (Exception e)
            {
                logger.Info("getweight异常：" + e.Message);
            }
        }
        //修改显示重量
        private void showWeight(Byte[] bytes_weight)
        {
            try
            {
                // Called from the polling thread, it re-posts itself asynchronously onto the UI
                // thread with the same buffer, so polling does not wait for the screen to update.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new handleShowWeight(showWeight), bytes_weight);
                }
                else
                {
                    // Bytes 1 to 7 are the weight text and bytes 9 to 15 the tare text; byte 8 is
                    // not read. Any padding in the text is shown as it is.
                    strWeight = Encoding.Default.GetString(bytes_weight, 1, 7);
                    strTare = Encoding.Default.GetString(bytes_weight, 9, 7);
                    lblProductWeight.Text = strWeight;
                    lblCurrentWeight.Text = strWeight;
                    lblTaraW.Text = strTare;

                    // pModel takes precedence over dcModel. Its PRIMARY_UNIT of "WT_kg" selects
                    // weighed mode, while dcModel uses SALE_UNIT for the same choice.
                    if (pModel != null)
                    {
                        this.lblProductName.Text = pModel.PRODUCT_NAME;
                        this.lblPrice.Text = Math.Round(pModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                        if (!string.IsNullOrEmpty(pModel.PRIMARY_UNIT) && pModel.PRIMARY_UNIT.Equals("WT_kg"))
                        {
                            // In weighed mode, the quantity box is hidden and focus goes to the
                            // delivery-quantity box. Because this runs on every reading, focus is
                            // reasserted about every 100 ms.
                            lblProductWeight.Visible = true;
                            txtQuantity.Visible = false;
                            this.txtDeliveryQuantity.Focus();
                        }
                        else
                        {
                            lblProductWeight.Visible = false;
                            txtQuantity.Visible = true;
                            txtQuantity.Enabled = true;
                            this.txtQuantity.Focus();
                        }
                    }
                    else
                    {
                        if (dcModel != null)
                        {
                            this.lblProductName.Text = dcModel.PRODUCT_NAME;
                            this.lblPrice.Text = Math.Round(dcModel.DELIVERY_PRICE.GetValueOrDefault(), 2).ToString();
                            if (!string.IsNullOrEmpty(dcModel.SALE_UNIT) && dcModel.SALE_UNIT.Equals("WT_kg"))
                            {
                                lblProductWeight.Visible = true;
                                txtQuantity.Visible = false;
                                this.txtDeliveryQuantity.Focus();
                            }
                            else
                            {
                                // The quantity box is cleared only when it was hidden, that is,
                                // when switching from a weighed item to a counted one, so a count
                                // being typed survives later readings.
                                if (!this.txtQuantity.Visible)
                                {
                                    this.txtQuantity.Text = "";
                                }
                                lblProductWeight.Visible = false;
                                txtQuantity.Visible = true;
                                txtQuantity.Enabled = true;
                                this.txtQuantity.Focus();
                            }
                        }
                    }
                    //线上副屏
                    if (onLineSubCustomerScreen != null)
                    {
                        onLineSubCustomerScreen.ScaleWeight(lblCurrentWeight.Text, lblTaraW.Text);
                        // The customer screen gets the scale weight for weighed items and the
                        // typed count for counted items.
                        String quantity = !txtQuantity.Visible ? lblProductWeight.Text : txtQuantity.Text;
                        onLineSubCustomerScreen.ShowPorductQuantity(quantity);
                    }

                    //解析状态
                    byte flags = bytes_weight[0];
                    if ((flags & 0x01) != 0) clblStable.bColor = Color.Red; else clblStable.bColor = Color.White;
                    if ((flags & 0x02) != 0) clblZero.bColor = Color.Red; else clblZero.bColor = Color.White;
                    if ((flags & 0x04) != 0) clblTara.bColor = Color.Red; else clblTara.bColor = Color.White;
                }
            }
            catch (Exception e)
            {
                logger.Info("showWeight异常：" + e.Message);
            }
        }

        #endregion

        private void data()
        {
            try
            {
                // The plan grid is unbound first, so it stays empty if the request fails or the
                // response is rejected.
                gcDataPlan.DataSource = null;
                string uri = urlNet + "api/system/factory/delivery/selectPsDoc?storePlanId=" + dpm.DELIVERY_PLAN_ID +
                    "&scaleId=" + scaleId + "&productPlanId=" + pdpm.PLAN_ID + "&maxDiffTime=" + maxDiffTime;
                string returnStr = MainProject.RestClient.getHttp(uri);
                //返回结果字符串，做反序列化  
                JObject jo = (JObject)JsonConvert.DeserializeObject(returnStr);

                String mesg = jo["msg"].ToString();
                // Success is recognised by "success" appearing anywhere in msg, and the parsed
                // response is then handed to queryOrderData. A response without a msg key throws
                // and is reported by the catch block below.
                if (mesg.Contains("success"))
                {
                    queryOrderData(jo);
                }
                else
                {
                    logger.Debug("加载数据失败：" + mesg);
                    MessageUtil.ShowMessageBox(mesg, "提示信息", 5);
                    // On a rejected response, the store header labels and the customer screen's
                    // store name are cleared, so no earlier store's details remain on screen.
                    lab_psmode.Text = "";
                    postingDate.Text = "";
                    lblFacilityName.Text = "";
                    lblStoreName.Text = "";
                    onLineSubCustomerScreen.StoreData("");
                    return;
                }
            }
            catch (Exception ex)
            {
                logger.Debug("data异常：" + ex.Message);
                PosCommons.UI.MessageUtil.ShowMessageBox("加载订单明细失败，请稍后再试！", "提示信息", 5);
            }
        }
    }
}
