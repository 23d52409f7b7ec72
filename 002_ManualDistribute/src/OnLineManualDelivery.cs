/*
 * Runs the manual weighing screen that distributes products to one store for one order. The
 * constructor stores the order, factory and store context and splits the store name into its
 * parts. Loading fetches product categories over REST, fills the four category buttons, binds the
 * delivery grid and feeds the customer-facing second screen. When a pick-to-light controller IP is
 * configured, loading also pushes the not-yet-picked plan items to the controller on a background
 * thread. Deleting a row re-tares the scale, then clears and rewrites the temporary records.
 * Returning shuts down the scale, second screen and controller, then opens the order list.
 */
using MainProject;
using MES.WMS.Common.SPMES_PTL_API;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using DevExpress.XtraEditors;
using PosCommons.CustomerScreen;
using PosCommons.CommonMethod;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Temp;
using PosCommons.Model.UserModel;
using PosCommons.Module;
using PosCommons.Moudule;
using PosCommons.OperateIniFile;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PrintTemplate.Model;
using System.Runtime.InteropServices;
using IND880.Advance.APIClient;
using System.Text;
using PosCommons.UI;
using DeliveryCommandItemDtlModel = PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel;
using SPMES_PTL_API = MES.WMS.Common.SPMES_PTL_API;
using PosCommons;

namespace ManualDistribute
{
    public partial class OnLineManualDelivery : BaseForm

    {
        #region 2017-2-9变量声明

        #region DLL方法
        /// <summary>
        /// Native scale library for the "SG" scale type; the three DllImport declarations below all
        /// bind to it.
        /// </summary>
        const String dll_name = "sg_pos_ad_dll.dll";

        /// <summary>
        /// ANSI entry point that takes a caller-allocated byte buffer for the scale reading and
        /// returns an int status.
        /// </summary>
        [DllImport(dll_name, EntryPoint = "read_standard", CharSet = CharSet.Ansi)]
        private static extern int read_standard(Byte[] sbweight);

        /// <summary>
        /// Zeroes the SG scale; takes no arguments and returns an int status.
        /// </summary>
        [DllImport(dll_name, EntryPoint = "send_zero", CharSet = CharSet.Ansi)]
        private static extern int send_zero();

        /// <summary>
        /// Sends a tare value to the SG scale as a string; the delete handler calls it with a fixed
        /// literal.
        /// </summary>
        [DllImport(dll_name, EntryPoint = "send_tare", CharSet = CharSet.Ansi)]
        private static extern int send_tare(string arg0);

        #endregion
        #region Windows INI文件操作方法
        /// <summary>
        /// Win32 INI reader: copies at most size characters of the value for section/key into
        /// retVal, falling back to defVal.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Win32 INI writer for a single section/key value in the given file.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        #endregion

        /// <summary>
        /// Passed by ref to every SPMES_PTL call so the controller library can write back status or
        /// error text; SendNext and SendProductList both run on background threads and share it.
        /// </summary>
        private string msg;

        #region 控件
        private Panel panel1;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private SimpleButton btnWeight;
        private SimpleButton btnTare;
        private SimpleButton btnChoiceFacility;
        private SimpleButton btnPrint;
        private SimpleButton btnChoiceProductDelete;
        private SimpleButton btnDeleteAllProduct;
        private SimpleButton btnClearTare;
        private SimpleButton btnComplete;
        private SimpleButton btnDeliveryPDown;
        private SimpleButton btnDeliveryPUp;
        private Panel panel5;
        private Panel panelProduct;
        private CheckBox cbCarryBox;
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
        private Panel panel3;
        private Label lblFacilityName;
        private Label label6;
        private SimpleButton btn_0;
        private SimpleButton btn_00;
        private SimpleButton simpleButton15;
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
        private SimpleButton btnFixedTare;
        private Label label9;
        private Panel panel_productList;
        private SimpleButton btnProduct_30;
        private SimpleButton btnProduct_6;
        private SimpleButton btnProduct_12;
        private SimpleButton btnProduct_18;
        private SimpleButton btnProduct_24;
        private SimpleButton btnProduct_29;
        private SimpleButton btnProduct_5;
        private SimpleButton btnProduct_11;
        private SimpleButton btnProduct_17;
        private SimpleButton btnProduct_23;
        private SimpleButton btnProduct_28;
        private SimpleButton btnProduct_4;
        private SimpleButton btnProduct_10;
        private SimpleButton btnProduct_16;
        private SimpleButton btnProduct_22;
        private SimpleButton btnProduct_34;
        private SimpleButton btnProduct_27;
        private SimpleButton btnProduct_3;
        private SimpleButton btnProduct_9;
        private SimpleButton btnProduct_15;
        private SimpleButton btnProduct_21;
        private SimpleButton btnProduct_33;
        private SimpleButton btnProduct_26;
        private SimpleButton btnProduct_2;
        private SimpleButton btnProduct_8;
        private SimpleButton btnProduct_14;
        private SimpleButton btnProduct_20;
        private SimpleButton btnProduct_32;
        private SimpleButton btnProduct_25;
        private SimpleButton btnProduct_1;
        private SimpleButton btnProduct_7;
        private SimpleButton btnProduct_13;
        private SimpleButton btnProduct_19;
        private SimpleButton btnProduct_31;
        private Label lblTare;
        private Label lblZero;
        private Label lblStable;
        private CircleLabel clblZero;
        private CircleLabel clblTara;
        private CircleLabel clblStable;
        private Label lblMessage;
        private Panel panel_category;
        private LabelControl lblBoxDeviationMessage;
        private Label label30;
        private Label label4;
        private Label label7;
        private Label label5;
        private SimpleButton btnProductDown;
        private SimpleButton btnProductUp;
        private SoundButton btnCategoryUp;
        private SoundButton btnCategoryDown;
        private SoundButton btncategory_3;
        private SoundButton btncategory_1;
        private SoundButton btncategory_2;
        private SoundButton btncategory_0;
        private TextEdit txtQuantity;
        private Label vaCb4;
        private Label vaCb3;
        private Label vaCb2;
        private Label vaCb1;
        private SimpleButton simpleButton1;
        private TextEdit txtDeliveryQuantity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        #endregion
        #region 变量
        /// <summary>
        /// Read once when the form is constructed, through UtilCommons rather than the
        /// OperateIniFile reader used by the fields below.
        /// </summary>
        string comStoreId = UtilCommons.iniReadValue("System", "marketid");//总库ID
        BaseMainForm formBase;//主界面
        BaseForm formParent;//父界面
        /// <summary>
        /// Scale helper for non-"SG" scale types; the return handler releases it and the delete
        /// handler tares through it.
        /// </summary>
        ScaleHelpers sHelper = null;

        /// <summary>
        /// Public so the opening code can hand over the delivery plan before the form is shown.
        /// </summary>
        public ProductDeliveryPlanModel pdpmo = null;//配送数据

        List<ProductModel> proList = new List<ProductModel>();//当前供应商下的商品
        int currentPage = 1;//商品当前页  
        /// <summary>
        /// Matches the 34 product buttons btnProduct_1 to btnProduct_34 declared above, so one page
        /// fills every product button.
        /// </summary>
        int pageSize = 34;//商品每页显示记录数
        int pageNumber = 0;//商品总页数s
        int currentPageNumber = 0;//商品当前页商品总记录数

        /// <summary>
        /// Public settings the caller fills in before showing the form.
        /// </summary>
        public string DMode;//传过来的记录配送方式
        public string cbtypeValue;
        public string cbModeValue;
        public string cbPlanValue;
        public string cbChargingValue;
        public string storeStatusId;
        /// <summary>
        /// Static, so the value is shared by every instance of this form.
        /// </summary>
        public static string psmode;
        int texts;

        /// <summary>
        /// Bound as the grid's data source in Load and handed to the second screen on every
        /// refresh; deleting grid rows changes what it shows.
        /// </summary>
        List<DeliveryItemDtlModel> dimList = null;//配送商品数据
        DeliveryHeaderDtlModel headerM = null;//配送头数据
        ManualDeliveryModel dmodel = new ManualDeliveryModel();//商品库存数据
        ProductModel pm = null;//配送选中商品
        /// <summary>
        /// Weighing records; rows whose BOX_ID is set belong to a whole-box weighing and cannot be
        /// deleted.
        /// </summary>
        List<DeliveryBoxModel> dbm = null;//称重记录

        #region 分类分页
        string docId = string.Empty;//单据ID
        /// <summary>
        /// Page size for category paging, tracked separately from the product paging fields above.
        /// </summary>
        int pageS = 6;
        int currentP = 1;
        int pageT = 0;
        #endregion

        DeliveryCommandHeaderDtlModel deliveryCommandHeaderModel = null;
        /// <summary>
        /// Delivery plan lines. Load compares their count with the grid row count to find which
        /// plan lines are still waiting to be picked.
        /// </summary>
        List<DeliveryCommandItemDtlModel> deliveryCommandItemModel = null;

        //整筐称重
        bool IS_CARRY_BOX = false;
        /// <summary>
        /// Whole-pan weight used in whole-box mode, including the box and anything else on the pan.
        /// </summary>
        decimal tWeight = 0;//表示整个称盘的重量（包括箱子等杂物）

        string startTime = null;
        string endTime = null;


        #endregion
        #endregion

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        List<ZdevParamContent> categoryList = null;//商品分类
        /// <summary>
        /// Filled in Load with btncategory_0 to btncategory_3 in that order; list index i shows
        /// categoryList[i].
        /// </summary>
        List<SoundButton> cbuttons = new List<SoundButton>();
        int currentCategoryPage = 1;
        /// <summary>
        /// 接收秤的标准数据的线程
        /// </summary>
        Thread thread = null;

        int minquantity = 0;
        /// <summary>
        /// The relative ".\\pos.ini" path resolves against the process's current directory, not the
        /// executable's folder.
        /// </summary>
        String scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");

        String subScreen = OperateIniFile.ReadIniData("Config", "subScreen", "", ".\\pos.ini");
        Dictionary<string, Dictionary<string, string>> map = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Base URL set by the constructor; Load appends "api/system/..." to it directly, so it
        /// must end with a slash.
        /// </summary>
        public string UrlStr = "";

        /// <summary>
        /// Created in Load only when categories load successfully, so it stays null otherwise; both
        /// handlers check for null before using it.
        /// </summary>
        OnLineSubScreenCustomerScreen onLineSubCustomerScreen = null;

        //小票打印机
        string FactoryID = OperateIniFile.ReadIniData("System", "marketid", "", ".\\pos.ini");

        #region 打印字段
        /// <summary>
        /// Print models for the receipt printer, paired with the print fields below.
        /// </summary>
        List<DeliveryHeaderPModel> headers = null;
        List<DeliveryItemPModel> items = null;
        List<DeliveryBModel> boxItems = null;

        public string NewOrderNo = "";
        public string FactoryName = "";
        public string StoreName = "";
        public string OldDocId = "";
        public string StoreId = "";
        public string BrandName = "";
        public string DanStoreName = "";
        public string StoreType = "";
        public string GeoName = "";
        public string PostingDate = "";
        #endregion

        /// <summary>
        /// Scale reading thread state: quitFlag signals the thread to stop, and the tick count and
        /// previous flag track weight stability between readings.
        /// </summary>
        Thread threadScale = null;
        bool quitFlag = false;
        int lastStableTickCount = 0;
        bool isPreviousStable = false;
        private System.ComponentModel.IContainer components = null;

        #region 构造函数
        /// <summary>
        /// Copies the order and store context into the print fields and shows the posting date and
        /// store name. storeName must split into at least four segments, or the indexing below
        /// throws.
        /// </summary>
        public OnLineManualDelivery(string url, string orderNo, string factory, string store, string docId, string storeId, string geoName, string postingDate)
        {
            InitializeComponent();
            UrlStr = url;
            NewOrderNo = orderNo;
            FactoryName = factory;
            StoreName = store;
            OldDocId = docId;
            StoreId = storeId;
            GeoName = geoName;
            // Splits on both '(' and ','. For example, "A(B,C,D)" gives ["A","B","C","D)"], so
            // DanStoreName is "A", StoreType is "B", the status is "C" and BrandName is "D)" with
            // the bracket kept.
            string[] NameType = StoreName.ToString().Split('(', ',');
            BrandName = NameType[3].ToString();
            DanStoreName = NameType[0].ToString();
            StoreType = NameType[1].ToString();
            // Only an exact match of the third segment against the literal sets the open status;
            // any other text, including an empty segment, gives the value in the else branch.
            if (NameType[2].ToString() == "营业中")
            {
                storeStatusId = "OPEN";
            }
            else
            {
                storeStatusId = "ClOSE";
            }
            // The posting date is only displayed here; the PostingDate field is not assigned in
            // this constructor.
            label30.Text = postingDate;
            label7.Text = "手动配送";
            lblStoreName.Text = StoreName;
           
        }


        #endregion

        #region 返回按钮事件
        /// <summary>
        /// Runs only after the user confirms the OK/Cancel prompt. Any exception during teardown is
        /// logged and the form stays open.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            if (MessageUtil.ShowMessageBox("您确定要退出[" + label9.Text + "]业务么?", "提示信息", MessageBoxButton.OKCancel) == DialogResult.OK)
            {
                try
                {
                    // The teardown depends on the scale type: "SG" stops the weight thread, and
                    // other types release the helper if one was created.
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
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
                    if (onLineSubCustomerScreen != null)
                    {

                        onLineSubCustomerScreen.CloseForm();

                    }
                    // A non-empty controller IP means the pick-to-light controller is in use;
                    // after disconnecting, isNotOpen is set to true to record that it is no longer
                    // open.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                    // The order list is built with the same URL, factory and store. This form is
                    // hidden while the list runs as a modal dialog, and it is closed and disposed
                    // only after that dialog returns.
                    OnLineOrderData mm = new OnLineOrderData(UrlStr, FactoryName, StoreId);
                    this.Hide();
                    mm.ShowDialog();
                    this.Close();
                    this.Dispose();

                }
                catch (Exception dd)
                {
                    // Logged at Debug level only; the user gets no message.
                    logger.Debug("手动分拣界面退出异常：" + dd.Message);
                }

            }
        }
        #endregion

        #region 传递序号线程
        /// <summary>
        /// Thread entry point that sends the next product code to the controller's list display.
        /// ParObject must not be null because ToString is called on it; an empty string is logged
        /// as the last item and still sent.
        /// </summary>
        private void SendNext(Object ParObject)
        {
            String next =  ParObject.ToString();
            if (!string.IsNullOrEmpty(next))
                LogHelpler.WriteLog("当前绿灯产品"+next);
            else
                LogHelpler.WriteLog("(最后一个)");
            // Blocking controller call; it writes any error text into the shared msg field.
            SPMES_PTL.SPMES_PTL_ListDspDigit5(next, ref msg);
            
        }
        #endregion

        #region 传送商品线程
        /// <summary>
        /// Thread entry point that loads a list of plan lines into the controller's digit displays.
        /// </summary>
        private void SendProductList(Object ParObject)
        {
            List<DeliveryCommandItemDtlModel> depmList = (List<DeliveryCommandItemDtlModel>)ParObject;
            List<SPMES_PTL_API.DeliveryCommandItemDtlModel> DeliveryCommandItemModel = null;
            // A JSON round trip converts the local model type into the controller library's type
            // of the same name. Only properties whose JSON names match in both types carry their
            // values across.
            string json = JsonConvert.SerializeObject(depmList);
            DeliveryCommandItemModel = JsonConvert.DeserializeObject<List<SPMES_PTL_API.DeliveryCommandItemDtlModel>>(json);
            // Success and failure are both only logged; the caller's thread is not told the
            // result.
            if (SPMES_PTL.SPMES_PTL_DspDigit5ListInit(DeliveryCommandItemModel, ref msg))
            {
                LogHelpler.WriteLog("分拣列表传递成功");
            }
            else
            {
                LogHelpler.WriteLog("配送商品传递错误" + msg);
            }
        }
        #endregion


        #region 页面加载
        /// <summary>
        /// Form Load handler that builds the category buttons, binds the grid, initialises the
        /// second screen and primes the controller. Any exception, including a missing field in the
        /// response, is shown to the user in a message box.
        /// </summary>
        private void ManualDelivery_Load(object sender, EventArgs e)
        {
            try
            {
                // Fetches the category dictionary with a synchronous HTTP call on the UI thread.
                string cUrl = UrlStr.ToString() + "api/system/factory/delivery/selectProductType";
                string crStr = MainProject.RestClient.getHttp(cUrl);
                JObject jc = (JObject)JsonConvert.DeserializeObject(crStr);

                // Expects "code", "msg" and "data" properties; if one is missing, ToString on null
                // throws and the outer catch shows the error.
                string ccode = jc["code"].ToString();
                string cmsg = jc["msg"].ToString();
                // Only code "0" counts as success; any other code shows the server's msg and
                // leaves the screen without categories.
                if (ccode == "0")
                {
                    List<JObject> datasc = JsonConvert.DeserializeObject<List<JObject>>(jc["data"].ToString());
                    // If data is empty, none of the setup below runs, including the grid binding
                    // and the second screen.
                    if (datasc != null && datasc.Count > 0)
                    {
                        categoryList = new List<ZdevParamContent>();
                        foreach (var cdata in datasc)
                        {
                            ZdevParamContent categoryModel = new ZdevParamContent();
                            // An empty dictValue or dictLabel leaves that property at its default
                            // instead of an empty string.
                            if (!string.IsNullOrEmpty(cdata["dictValue"].ToString()))
                            {
                                categoryModel.FL_CODE = cdata["dictValue"].ToString();
                            }
                            if (!string.IsNullOrEmpty(cdata["dictLabel"].ToString()))
                            {
                                categoryModel.FX_NAME = cdata["dictLabel"].ToString();
                            }
                            categoryList.Add(categoryModel);
                        }

                        cbuttons.Add(btncategory_0);
                        cbuttons.Add(btncategory_1);
                        cbuttons.Add(btncategory_2);
                        cbuttons.Add(btncategory_3);
                        // Fills min(category count, 4) buttons. For example, with 3 categories
                        // buttons 0 to 2 get text and Tag, and button 3 keeps its designer values;
                        // with 9 categories only the first 4 are shown.
                        if (categoryList.Count < cbuttons.Count)
                        {
                            for (int currPage = 0; currPage < categoryList.Count; currPage++)
                            {
                                cbuttons[currPage].Text = categoryList[currPage].FX_NAME;
                                cbuttons[currPage].Tag = categoryList[currPage].FL_CODE;
                            }
                        }
                        else
                        {
                            for (int currPage = 0; currPage < cbuttons.Count; currPage++)
                            {
                                cbuttons[currPage].Text = categoryList[currPage].FX_NAME;
                                cbuttons[currPage].Tag = categoryList[currPage].FL_CODE;
                            }

                        }
                        // All four buttons get the handler, including any left without a category.
                        foreach (SoundButton item in cbuttons)
                        {
                            item.Click += new EventHandler(btnCategory_Click);
                        }
                        lblFacilityName.Text = FactoryName;
                        onLineSubCustomerScreen = new OnLineSubScreenCustomerScreen();
                        onLineSubCustomerScreen.LoadForm(label9.Text);

                        // The grid is bound before ObtainTemporaryTable runs; gvData.RowCount is
                        // read after that call to line the plan up with the rows already weighed.
                        gcData.DataSource = dimList;
                        ObtainTemporaryTable();
                        if (onLineSubCustomerScreen != null)
                        {
                            onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                            onLineSubCustomerScreen.StoreData(StoreName);
                            if (deliveryCommandItemModel != null)
                            {
                                if (deliveryCommandItemModel.Count >= gvData.RowCount)
                                {
                                    onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);

                                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                    {
                                        List<DeliveryCommandItemDtlModel> MysendLightList = deliveryCommandItemModel.Skip(gvData.RowCount).ToList();

                                        // The controller call runs on its own thread so the form
                                        // is not blocked while the list is sent.
                                        Thread persend = new Thread(new ParameterizedThreadStart(SendProductList));
                                        persend.Start(MysendLightList);
                                    }
                                }
                                else
                                {
                                    onLineSubCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                                }



                            }


                        }
                        // Once weighed rows exist, whole-box mode is locked to IS_CARRY_BOX; the
                        // delete handler unlocks it when the grid becomes empty.
                        if (gvData.RowCount > 0)
                        {
                            cbCarryBox.Checked = IS_CARRY_BOX;
                            cbCarryBox.Enabled = false;
                        }
                        // Selects the first category by calling the click handler directly with
                        // null event arguments.
                        btnCategory_Click(btncategory_0, null);
                    }
                }
                else
                {
                    MessageDialog.showDialog("提示信息", MessageDialog.MessageDialogStyle.OK, cmsg);
                    return;
                }

            }

            catch (Exception ee)
            {
                MessageUtil.ShowMessageBox(ee.Message, "提示信息");
            }
        }
        #endregion

        #region 移除选中商品
        /// <summary>
        /// Removes the focused grid row after confirmation. It re-tares the scale for the remaining
        /// contents, then refreshes the temporary records and the second screen. The "SG" and
        /// other-scale branches differ only in how they tare.
        /// </summary>
        private void btnChoiceProductDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when the grid is empty.
                if (gvData.RowCount > 0)
                {
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        // Assumes the focused row holds a DeliveryItemDtlModel; the cast throws
                        // otherwise, which the outer catch reports.
                        DeliveryItemDtlModel dim = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        // A BOX_ID above zero means the row was weighed as part of a whole box and
                        // is refused; a null BOX_ID counts as 0 and is allowed.
                        if (dim.BOX_ID.GetValueOrDefault() > 0)
                        {
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息");
                            return;

                        }
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + dim.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            // In whole-box mode the user must first confirm the product has been
                            // taken out of the box; cancelling leaves the row in place.
                            if (cbCarryBox.Checked)
                            {
                                if (DialogResult.OK == MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    int lindex = gvData.FocusedRowHandle;
                                    // Only an exact "N" skips the re-tare; a null, empty or any
                                    // other value tares the scale.
                                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                    {
                                        double bw = Convert.ToDouble(lblProductWeight.Text);

                                        int a = send_tare("0.1");
                                    }
                                    // Removes the selected rows from the grid's bound list, which
                                    // is the list the second screen receives below.
                                    gvData.DeleteSelectedRows();


                                    // Moves focus to the previous row, or keeps row 0 when the
                                    // first row was deleted. For example, deleting row 2 focuses
                                    // row 1.
                                    gvData.FocusedRowHandle = lindex == 0 ? 0 : lindex - 1;

                                    // deleteTemp runs either way; saveDeliveryCommandItem is
                                    // called only while rows remain.
                                    if (gvData.RowCount > 0)
                                    {
                                        deleteTemp();
                                        saveDeliveryCommandItem();

                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    if (onLineSubCustomerScreen != null)
                                    {
                                        // Sends the updated list and the new focus to the second
                                        // screen.
                                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                                    }

                                }
                            }
                            else
                            {
                                // Same steps as the whole-box path above, but without the extra
                                // confirmation.
                                int lindex = gvData.FocusedRowHandle;
                                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    double bw = Convert.ToDouble(lblProductWeight.Text);

                                    int a = send_tare("0.1");
                                }
                                gvData.DeleteSelectedRows();

                                gvData.FocusedRowHandle = lindex == 0 ? 0 : lindex - 1;

                                if (gvData.RowCount > 0)
                                {
                                    deleteTemp();
                                    saveDeliveryCommandItem();
                                }

                                else
                                {
                                    deleteTemp();
                                }
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                                }
                            }
                        }
                        // Re-enables the whole-box checkbox once no rows remain, undoing the lock
                        // applied in Load.
                        if (!(gvData.RowCount > 0))
                        {
                            cbCarryBox.Enabled = true;
                        }

                    }
                    else
                    {
                        // Non-"SG" scale: the same checks and confirmations, but taring goes
                        // through the scale helper.
                        DeliveryItemDtlModel dim = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        if (dim.BOX_ID.GetValueOrDefault() > 0)
                        {
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息");
                            return;

                        }
                        if (DialogResult.OK == MessageUtil.ShowMessageBox("您确定要删除[" + dim.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            if (cbCarryBox.Checked)
                            {
                                if (DialogResult.OK == MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    int lindex = gvData.FocusedRowHandle;
                                    if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                    {
                                        // Reads the current gross weight from the connected
                                        // terminal and tares the scale to that value, so the
                                        // remaining load reads as zero.
                                        double bw = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                        sHelper.TareScale(bw, true);
                                    }
                                    gvData.DeleteSelectedRows();

                                    gvData.FocusedRowHandle = lindex == 0 ? 0 : lindex - 1;

                                    if (gvData.RowCount > 0)
                                    {
                                        deleteTemp();
                                        saveDeliveryCommandItem();
                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    if (onLineSubCustomerScreen != null)
                                    {
                                        onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                                    }

                                }
                            }
                            else
                            {
                                int lindex = gvData.FocusedRowHandle;
                                if (string.IsNullOrEmpty(UserLoginModel.IS_WEIGHT) || !UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    // Same helper-based tare as in the whole-box path.
                                    double bw = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    sHelper.TareScale(bw, true);
                                }

                                gvData.DeleteSelectedRows();

                                gvData.FocusedRowHandle = lindex == 0 ? 0 : lindex - 1;

                                if (gvData.RowCount > 0)
                                {
                                    deleteTemp();
                                    saveDeliveryCommandItem();
                                }

                                else
                                {
                                    deleteTemp();
                                }
                                if (onLineSubCustomerScreen != null)
                                {
                                    onLineSubCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                                }
                            }
                        }
                        // Unlocks whole-box mode once the grid is empty, as in the "SG" branch.
                        if (!(gvData.RowCount > 0))
                        {
                            cbCarryBox.Enabled = true;
                        }



                    }



                }
            }
            catch (Exception se)
            {
                // Any failure in the steps above, including the cast, parse or scale calls, is
                // shown to the user in a message box.
                MessageUtil.ShowMessageBox(se.Message, "提示信息");
            }
        }

        #endregion

    }
}
