using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PosCommons.Moudule;
using NLog;

using PosCommons.Model;
using PosCommons.Module;
using PosCommons.OperateIniFile;
using ManualDistribute.BLL;
using PosCommons.CommonMethod;
using PosCommons.UI;
using PosCommons.Model.Temp;
using PosCommons.Model.ProductStore;
using PosCommons.Model.DistributeModel;
using PosCommons.CustomerScreen;
using PosCommons;

namespace ManualDistribute
{
    public partial class ManualDelivery : BaseForm
    {
        BaseMainForm formBase; //定义公共变量for formBase
        BaseForm formParent; //定义公共变量for formParent
        /// <summary>
        /// Used for taring and for reading gross weight whenever scaleType is not "SG"; the return
        /// handler releases it only when it is non-null.
        /// </summary>
        ScaleHelpers sHelper;//称重封装函数夹
        public string DMode;
        public string cbtypeValue;
        public string cbModeValue;
        public string cbPlanValue;
        public string cbChargingValue;
        public string storeStatusId;
        public string productStoreTypeId;
        public string brandCode;
        /// <summary>
        /// Read once from the [System] section, key marketid, when the form object is built.
        /// </summary>
        private string comStoreId = UtilCommons.iniReadValue("System", "marketid");
        public static string psmode;
        private int texts;
        public ProductDeliveryPlanModel pdpmo = null;
        List<ProductModel> proList = new List<ProductModel>();
        /// <summary>
        /// 当前页码
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// 每页显示笔数
        /// </summary>
        private int pageSize = 34;
        /// <summary>
        /// 总页数
        /// </summary>
        private int pageNumber = 0;

        private int currentPageNumber = 0;

        /// <summary>
        /// When non-null after loading, its STORE_NAME is passed to the secondary screen's store
        /// display.
        /// </summary>
        private ProductStoreModel psm = null;
        /// <summary>
        /// Movement type whose FACILITY_TYPE_ID is "WAREHOUSE", chosen during load; it stays null
        /// if the lookup fails or no entry matches, and then the facility label and screen facility
        /// display are left alone.
        /// </summary>
        private MovementTypeModel fm = null;

        /// <summary>
        /// Bound as the grid's data source and passed, with the grid's focused row handle, to the
        /// secondary screen every time the grid changes.
        /// </summary>
        private List<DeliveryItemDtlModel> dimList = null;
        private DeliveryHeaderDtlModel headerM = null;
        private ManualDeliveryModel dmodel = new ManualDeliveryModel();
        private ProductModel pm = null;

        private List<DeliveryBoxModel> dbm = null;

        private String docId = string.Empty;

        /// <summary>
        /// Exactly one of this and subCustomerScreen is created during load, chosen by subScreen;
        /// every later use checks the same setting and a null reference before calling it.
        /// </summary>
        private DeliveryCustomerScreen customerScreen = null;

        private SubScreenCustomerScreen subCustomerScreen = null;

        private int pageS = 6;

        private int currentP = 1;

        private int pageT = 0;

        //分拣单
        private DeliveryCommandHeaderDtlModel deliveryCommandHeaderModel = null;
        /// <summary>
        /// Picking-command items; during load the count of grid rows decides how many count as
        /// already handled and which remaining ones are sent to the PTL controller.
        /// </summary>
        private List<DeliveryCommandItemDtlModel> deliveryCommandItemModel = null;


        /// <summary>
        /// Both values come from pos.ini in the working directory; an absent key gives an empty
        /// string.
        /// </summary>
        private string scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");
        /// <summary>
        /// "1" selects DeliveryCustomerScreen; any other value, including empty, selects
        /// SubScreenCustomerScreen.
        /// </summary>
        private String subScreen = OperateIniFile.ReadIniData("Config", "subScreen", "", ".\\pos.ini");

        /// <summary>
        /// Copied into the whole-box checkbox during load when the grid already has rows, after
        /// which the checkbox is locked until deleting empties the grid.
        /// </summary>
        private bool IS_CARRY_BOX = false;

        private decimal tWeight=0;

        //dll名
        private const string dll_name = "sg_pos_ad_dll.dll";

        private string startTime = null;

        private string endTime = null;

        /// <summary>
        /// Filled by reference by the PTL API calls and written to the log when the list transfer
        /// fails; it is shared by SendNext and SendProductList, which may run on separate threads.
        /// </summary>
        private string msg;

        //log
        NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region 品类属性

        /// <summary>
        /// Filled during load; the first four entries at most label the category buttons, by
        /// matching index.
        /// </summary>
        private List<ZdevParamContent> categoryList = null;
        /// <summary>
        /// Holds the four category buttons in order 0 to 3, so button i shows categoryList[i] on
        /// the first page.
        /// </summary>
        private List<SoundButton> cbuttons = new List<SoundButton>();
        private int currentCategoryPage = 1;

        #endregion

        private System.Threading.Thread thread = null;

        private int minquantity = 0;

        private Dictionary<string, Dictionary<string, string>> map = new Dictionary<string, Dictionary<string, string>>();

        public string KGConver = "";
        public string psConver = "";

        public decimal quantityStr=0;




       // 用于接收该控件内函数返回的重量字符串
       [DllImport(dll_name, CharSet = CharSet.Ansi)]
       extern static int read_standard(byte[] sbweight);

        #region 地磅相关参数

        private System.Threading.Thread threadScale = null;
        private bool quitFlag = false;
        private int lastStableTickCount = 0;
        private bool isPreviousStable = false;


        #endregion

        /// <summary>     
        /// 设置称平衡函数的调用顺序与调用内容
        /// 返回 0 成功,其它为失败
        /// </summary>
        [DllImport(dll_name, CharSet = CharSet.Ansi)]
        static extern int send_zero();


        /// <param name="value">设置值改变成功返回 0, 其它为失败(可以重新执行改函数，直到秤的去皮量改变)</param>
        [DllImport(dll_name, CharSet = CharSet.Ansi)]
        static extern int send_tare(string value);

        /// <summary>
        /// Standard designer container for components that the form disposes with itself.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The grid view gvData supplies RowCount and FocusedRowHandle, which drive deletion,
        /// checkbox locking and how many picking-command items count as handled.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.SimpleButton btnChoiceDC;
        private DevExpress.XtraEditors.SimpleButton btnWeight;
        private DevExpress.XtraEditors.SimpleButton btnTare;
        private DevExpress.XtraEditors.SimpleButton btnInvalid;
        private DevExpress.XtraEditors.SimpleButton btnChoiceFacility;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnChoiceProductDelete;
        private DevExpress.XtraEditors.SimpleButton btnDeleteAllProduct;
        private DevExpress.XtraEditors.SimpleButton btnClearTare;
        private DevExpress.XtraEditors.SimpleButton btnComplete;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPDown;
        private DevExpress.XtraEditors.SimpleButton btnDeliveryPUp;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panelProduct;
        /// <summary>
        /// When checked, deleting a row needs a second confirmation that the product has been taken
        /// out of the box.
        /// </summary>
        private System.Windows.Forms.CheckBox cbCarryBox;
        private DevExpress.XtraEditors.SimpleButton btnWeightShortage;
        private DevExpress.XtraEditors.SimpleButton btnWeightCancel;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// In the "SG" deletion path this text is converted to a double, so it must hold a number
        /// or the conversion throws.
        /// </summary>
        private System.Windows.Forms.Label lblProductWeight;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblFacilityName;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.SimpleButton btn_0;
        private DevExpress.XtraEditors.SimpleButton btn_00;
        private DevExpress.XtraEditors.SimpleButton simpleButton15;
        private DevExpress.XtraEditors.SimpleButton btn_1;
        private DevExpress.XtraEditors.SimpleButton btn2;
        private DevExpress.XtraEditors.SimpleButton btn_3;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btn_4;
        private DevExpress.XtraEditors.SimpleButton btn_5;
        private DevExpress.XtraEditors.SimpleButton btn_6;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnChoiceStore;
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
        private DevExpress.XtraEditors.SimpleButton btnFixedTare;
        /// <summary>
        /// Its text names the business in the exit prompt and is passed to the secondary screen
        /// when it loads.
        /// </summary>
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel_productList;
        private DevExpress.XtraEditors.SimpleButton btnProduct_30;
        private DevExpress.XtraEditors.SimpleButton btnProduct_6;
        private DevExpress.XtraEditors.SimpleButton btnProduct_12;
        private DevExpress.XtraEditors.SimpleButton btnProduct_18;
        private DevExpress.XtraEditors.SimpleButton btnProduct_24;
        private DevExpress.XtraEditors.SimpleButton btnProduct_29;
        private DevExpress.XtraEditors.SimpleButton btnProduct_5;
        private DevExpress.XtraEditors.SimpleButton btnProduct_11;
        private DevExpress.XtraEditors.SimpleButton btnProduct_17;
        private DevExpress.XtraEditors.SimpleButton btnProduct_23;
        private DevExpress.XtraEditors.SimpleButton btnProduct_28;
        private DevExpress.XtraEditors.SimpleButton btnProduct_4;
        private DevExpress.XtraEditors.SimpleButton btnProduct_10;
        private DevExpress.XtraEditors.SimpleButton btnProduct_16;
        private DevExpress.XtraEditors.SimpleButton btnProduct_22;
        private DevExpress.XtraEditors.SimpleButton btnProduct_34;
        private DevExpress.XtraEditors.SimpleButton btnProduct_27;
        private DevExpress.XtraEditors.SimpleButton btnProduct_3;
        private DevExpress.XtraEditors.SimpleButton btnProduct_9;
        private DevExpress.XtraEditors.SimpleButton btnProduct_15;
        private DevExpress.XtraEditors.SimpleButton btnProduct_21;
        private DevExpress.XtraEditors.SimpleButton btnProduct_33;
        private DevExpress.XtraEditors.SimpleButton btnProduct_26;
        private DevExpress.XtraEditors.SimpleButton btnProduct_2;
        private DevExpress.XtraEditors.SimpleButton btnProduct_8;
        private DevExpress.XtraEditors.SimpleButton btnProduct_14;
        private DevExpress.XtraEditors.SimpleButton btnProduct_20;
        private DevExpress.XtraEditors.SimpleButton btnProduct_32;
        private DevExpress.XtraEditors.SimpleButton btnProduct_25;
        private DevExpress.XtraEditors.SimpleButton btnProduct_1;
        private DevExpress.XtraEditors.SimpleButton btnProduct_7;
        private DevExpress.XtraEditors.SimpleButton btnProduct_13;
        private DevExpress.XtraEditors.SimpleButton btnProduct_19;
        private DevExpress.XtraEditors.SimpleButton btnProduct_31;
        private System.Windows.Forms.Label lblTare;
        private System.Windows.Forms.Label lblZero;
        private System.Windows.Forms.Label lblStable;
        private PosCommons.UI.CircleLabel clblZero;
        private PosCommons.UI.CircleLabel clblTara;
        private PosCommons.UI.CircleLabel clblStable;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Panel panel_category;
        private DevExpress.XtraEditors.LabelControl lblBoxDeviationMessage;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.SimpleButton btnProductDown;
        private DevExpress.XtraEditors.SimpleButton btnProductUp;
        private PosCommons.UI.SoundButton btnCategoryUp;
        private PosCommons.UI.SoundButton btnCategoryDown;
        private PosCommons.UI.SoundButton btncategory_3;
        private PosCommons.UI.SoundButton btncategory_1;
        private PosCommons.UI.SoundButton btncategory_2;
        private PosCommons.UI.SoundButton btncategory_0;
        private DevExpress.XtraEditors.TextEdit txtQuantity;
        private System.Windows.Forms.Label vaCb4;
        private System.Windows.Forms.Label vaCb3;
        private System.Windows.Forms.Label vaCb2;
        private System.Windows.Forms.Label vaCb1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.TextEdit txtDeliveryQuantity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

        /// <summary>
        /// With this constructor formBase stays null, so the return button closes this form instead
        /// of showing a parent.
        /// </summary>
        public ManualDelivery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parent forms are stored before InitializeComponent so they are available to any
        /// handler wired up by the designer.
        /// </summary>
        public ManualDelivery(BaseMainForm bmf, BaseForm bf)
        {
            this.formBase = bmf; //窗体传值
            this.formParent = bf; //窗体传值
            InitializeComponent();
        }

        #region 页面初始化
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManualDelivery_Load(object sender, EventArgs e)
        {
            // Any exception below shows its message and skips the rest of the setup, including the
            // secondary-screen binding and the first category selection.
            try
            {
                    #region 绑定品类数据

                    // A failure flag "F" only shows an error dialog; the button labelling below
                    // still runs with whatever list came back.
                    var cfm = BLL.DbBLL.ProductCategoryData(ref categoryList);
                    if (cfm.flag == "F")
                        MessageDialog.show("错误消息", MessageDialog.MessageDialogStyle.error, "品类获取失败!");

                    cbuttons.Add(this.btncategory_0);
                    cbuttons.Add(this.btncategory_1);
                    cbuttons.Add(this.btncategory_2);
                    cbuttons.Add(this.btncategory_3);

                    // Labels min(categories, 4) buttons; for example, 2 categories label buttons 0
                    // and 1 and leave 2 and 3 with their designer text, while 6 categories label
                    // all four with the first four entries.
                    if (categoryList.Count < cbuttons.Count)
                    {
                        for (int i = 0; i < categoryList.Count; i++)
                        {
                            cbuttons[i].Text = categoryList[i].FX_NAME;
                            // The Tag holds FX_CODE, which the category click handler can read to
                            // know which category was picked.
                            cbuttons[i].Tag = categoryList[i].FX_CODE;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cbuttons.Count; i++)
                        {
                            cbuttons[i].Text = categoryList[i].FX_NAME;
                            cbuttons[i].Tag = categoryList[i].FX_CODE;
                        }
                    }

                    // The click handler is attached to all four buttons, including any left
                    // without a category.
                    foreach (SoundButton cbutton in cbuttons)
                        cbutton.Click += new EventHandler(this.btnCategory_Click);

                    #endregion
                

                List<MovementTypeModel> mtmi = null;
                // Movement types are looked up for the logged-in user's PRODUCT_STORE_ID; flag "S"
                // marks success.
                ReturnBaseModel mtm = BLL.DbBLL.MovementTypeDeliveryData(PosCommons.Model.UserModel.UserLoginModel.PRODUCT_STORE_ID, ref mtmi);
                if (mtm.flag == "S")
                {
                    if (mtmi != null && mtmi.Count > 0)
                    {
                        // Takes the first warehouse-type entry.
                        fm = mtmi.FirstOrDefault(p => p.FACILITY_TYPE_ID.Equals("WAREHOUSE"));
                        if (fm != null)
                            lblFacilityName.Text = fm.FACILITY_NAME;
                    }
                }

                //初始化副屏

                if (subScreen == "1")
                {
                    // The secondary screen is loaded before the grid data exists, so it is bound
                    // separately further down.
                    customerScreen = new DeliveryCustomerScreen();
                    customerScreen.LoadForm(label9.Text);
                }
                else
                {
                    subCustomerScreen = new SubScreenCustomerScreen();
                    subCustomerScreen.LoadForm(label9.Text);
                }

                // The grid is bound first, and the code below reads the row count, psm,
                // deliveryCommandItemModel and IS_CARRY_BOX only after ObtainTemporaryTable has
                // run.
                gcData.DataSource = dimList;
                ObtainTemporaryTable();

                if (subScreen == "1")
                {
                    if (customerScreen != null)
                    {
                        // Sends the delivery list and the focused row so the secondary screen
                        // highlights the same line.
                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                        if (fm != null)
                        {
                            customerScreen.FacilityData(fm.FACILITY_NAME);
                        }
                        if (psm != null)
                        {
                            customerScreen.StoreData(psm.STORE_NAME);
                        }
                        if (deliveryCommandItemModel != null)
                        {

                            // With 10 command items and 3 grid rows, PlanBindData receives 3 and
                            // items 4 to 10 (seven items) are sent to the PTL controller; with 2
                            // items and 3 rows the else branch passes 1 and nothing is sent.
                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                            {
                                customerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);
                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    // Skip drops the items already matched by grid rows, leaving
                                    // the remaining ones for the PTL display.
                                    List<DeliveryCommandItemDtlModel> test = deliveryCommandItemModel.Skip(gvData.RowCount).ToList();
                                    // The list transfer runs on its own thread so the PTL call
                                    // does not hold up the form load.
                                    Thread thread2 = new Thread(new ParameterizedThreadStart(SendProductList));
                                    thread2.Start(test);
                                }
                            }
                            else
                            {
                                // Passes the last valid index when there are fewer command items
                                // than grid rows.
                                customerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                            }
                        }
                    }
                }
                else
                {
                    if (subCustomerScreen != null)
                    {
                        // Same binding sequence as the branch above, aimed at the other secondary
                        // screen type.
                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);

                        if (fm != null)
                        {
                            subCustomerScreen.FacilityData(fm.FACILITY_NAME);
                        }
                        if (psm != null)
                        {
                            subCustomerScreen.StoreData(psm.STORE_NAME);
                        }
                        if (deliveryCommandItemModel != null)
                        {

                            // Same rule as above: the grid row count splits handled items from the
                            // ones still sent to the PTL controller.
                            if (deliveryCommandItemModel.Count >= gvData.RowCount)
                            {
                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, gvData.RowCount);

                                if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                                {
                                    List<DeliveryCommandItemDtlModel> test = deliveryCommandItemModel.Skip(gvData.RowCount).ToList();
                                    Thread thread2 = new Thread(new ParameterizedThreadStart(SendProductList));
                                    thread2.Start(test);
                                }
                            }
                            else
                            {
                                subCustomerScreen.PlanBindData(deliveryCommandItemModel, deliveryCommandItemModel.Count - 1);
                            }
                        }
                    }
                }
                // A restored list fixes the whole-box mode; it cannot change until the grid is
                // empty again.
                if (gvData.RowCount > 0)
                {
                    cbCarryBox.Checked = IS_CARRY_BOX;
                    cbCarryBox.Enabled = false;
                }
                // Simulates a click on the first category button so its products show at once; the
                // event arguments are null.
                btnCategory_Click(btncategory_0, null);
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        #endregion

        #region 商品删除
        /// <summary>
        /// 商品删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChoiceProductDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when the grid is empty.
                if (gvData.RowCount > 0)
                {

                    #region 老称逻辑
                    // Both branches follow the same steps and differ only in how the scale is
                    // re-tared: native DLL calls for "SG", ScaleHelpers otherwise.
                    if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG")
                    {
                        // BOX_ID is nullable; a null value makes the comparison false, so rows
                        // without a box can be deleted, while a row with BOX_ID 5 is refused.
                        DeliveryItemDtlModel mAMd = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        int? box = mAMd.BOX_ID;
                        if (box > 0)
                        {
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息");
                            return;
                        }

                        if (DialogResult.OK == PosCommons.UI.MessageUtil.ShowMessageBox("您确定要删除[" + mAMd.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            // In whole-box mode, cancelling the second dialog leaves the row
                            // untouched.
                            if (cbCarryBox.Checked)
                            {
                                if (DialogResult.OK == PosCommons.UI.MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    // Saved before deletion so focus can move to the row above
                                    // afterwards.
                                    int currNum = gvData.FocusedRowHandle;//删除前，记录当前行数表索引，用于删除后定位
                                    // Re-taring is skipped only when IS_WEIGHT is exactly "N";
                                    // null or empty counts as a weighing user.
                                    if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT)
                                           || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                    {
                                        // A non-numeric label throws here, and the outer catch
                                        // shows the message before the row is deleted.
                                        double weight = Convert.ToDouble(lblProductWeight.Text);
                                        int ts = send_tare("0.1");
                                    }
                                    gvData.DeleteSelectedRows();
                                    // Deleting row 0 keeps focus on row 0; deleting row 4 moves
                                    // focus to row 3.
                                    gvData.FocusedRowHandle = currNum == 0 ? 0 : currNum - 1;

                                    // Remaining rows are saved again; when the last row goes,
                                    // saved data is cleared instead.
                                    if (gvData.RowCount > 0)
                                    {
                                        saveDeliveryCommandItem();
                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    // The secondary screen is rebound after the list changes so
                                    // both displays stay in step.
                                    if (subScreen == "1")
                                    {
                                        if (customerScreen != null)
                                        {
                                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                    else
                                    {
                                        if (subCustomerScreen != null)
                                        {
                                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Same steps as the whole-box branch, without the box-removal
                                // confirmation.
                                int currNum = gvData.FocusedRowHandle;//删除前，记录当前行数表索引，用于删除后定位
                                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT)
                                           || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    double weight = Convert.ToDouble(lblProductWeight.Text);
                                    int ts = send_tare("0.1");
                                }
                                gvData.DeleteSelectedRows();
                                gvData.FocusedRowHandle = currNum == 0 ? 0 : currNum - 1;

                                if (gvData.RowCount > 0)
                                {
                                    saveDeliveryCommandItem();
                                }
                                else
                                {
                                    deleteTemp();
                                }
                                if (subScreen == "1")
                                {
                                    if (customerScreen != null)
                                    {
                                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                                else
                                {
                                    if (subCustomerScreen != null)
                                    {
                                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                            }

                        }
                        // Re-enables the whole-box checkbox only once the grid is empty, so the
                        // mode can change only before weighing starts again.
                        if (!(gvData.RowCount > 0))
                        {
                            cbCarryBox.Enabled = true;
                        }
                    }
                    #endregion

                    #region 新称逻辑
                    else
                    {
                        // Same box check as the "SG" branch: a positive BOX_ID blocks deletion.
                        DeliveryItemDtlModel mAMd = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                        int? box = mAMd.BOX_ID;
                        if (box > 0)
                        {
                            MessageUtil.ShowMessageBox("该商品已进行整筐称重,不能删除!", "提示信息");
                            return;
                        }

                        if (DialogResult.OK == PosCommons.UI.MessageUtil.ShowMessageBox("您确定要删除[" + mAMd.PRODUCT_NAME + "]么?", "提示信息", MessageBoxButton.OKCancel))
                        {
                            if (cbCarryBox.Checked)
                            {
                                if (DialogResult.OK == PosCommons.UI.MessageUtil.ShowMessageBox("整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", MessageBoxButton.OKCancel))
                                {
                                    int currNum = gvData.FocusedRowHandle;//删除前，记录当前行数表索引，用于删除后定位
                                    if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT)
                                           || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                    {
                                        // Reads the current gross weight from the scale client and
                                        // re-tares with it.
                                        double weight = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                        sHelper.TareScale(weight, true);
                                    }
                                    gvData.DeleteSelectedRows();
                                    gvData.FocusedRowHandle = currNum == 0 ? 0 : currNum - 1;

                                    if (gvData.RowCount > 0)
                                    {
                                        saveDeliveryCommandItem();
                                    }
                                    else
                                    {
                                        deleteTemp();
                                    }
                                    if (subScreen == "1")
                                    {
                                        if (customerScreen != null)
                                        {
                                            customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                    else
                                    {
                                        if (subCustomerScreen != null)
                                        {
                                            subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Records the focused row before deleting so focus can move to the
                                // row above.
                                int currNum = gvData.FocusedRowHandle;//删除前，记录当前行数表索引，用于删除后定位
                                if (string.IsNullOrEmpty(PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT)
                                           || !PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT.Equals("N"))
                                {
                                    // Same re-tare as above, for the branch without the
                                    // box-removal confirmation.
                                    double weight = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                    sHelper.TareScale(weight, true);
                                }
                                gvData.DeleteSelectedRows();
                                gvData.FocusedRowHandle = currNum == 0 ? 0 : currNum - 1;

                                if (gvData.RowCount > 0)
                                {
                                    saveDeliveryCommandItem();
                                }
                                else
                                {
                                    deleteTemp();
                                }
                                if (subScreen == "1")
                                {
                                    if (customerScreen != null)
                                    {
                                        customerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                                else
                                {
                                    if (subCustomerScreen != null)
                                    {
                                        subCustomerScreen.DeliveryBindData(dimList, gvData.FocusedRowHandle);
                                    }
                                }
                            }

                        }
                        // Same rule as the "SG" branch: the checkbox unlocks only when no rows
                        // remain.
                        if (!(gvData.RowCount > 0))
                        {
                            cbCarryBox.Enabled = true;
                        }
                    }
                    #endregion



                }


            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }
        #endregion

        #region 页面传值

        /// <summary>
        /// Asks for confirmation, shuts down the scale, returns to the parent or closes, closes the
        /// secondary screen, then disconnects the PTL controller.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
           
           
            // The prompt names the business using label9's text; choosing Cancel leaves everything
            // as it was.
            if (PosCommons.UI.MessageUtil.ShowMessageBox("您确定要退出[" + label9.Text + "]业务么?", "提示信息", MessageBoxButton.OKCancel) == DialogResult.OK)
            {
               
                try
                {
                    if (formBase != null)
                    {
                        // The "SG" scale is stopped through its weight thread; any other scale
                        // type releases the helper's resources.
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

                        // The parent is shown and brought to the front before this form is
                        // disposed.
                        formBase.Visible = true;
                        formBase.BringToFront();
                        // The fields used below are still readable after Dispose, so the secondary
                        // screen can still be closed.
                        this.Dispose();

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
                        // With no parent form, this form closes itself after its secondary screen
                        // is closed.
                        this.Close();
                    }
                    // Runs on both paths; isNotOpen is set on the shared AttrClass after
                    // disconnecting.
                    if (!string.IsNullOrEmpty(AttrClass.controllerIp))
                    {
                        MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_Disconnect(AttrClass.controllerIp);
                        AttrClass.isNotOpen = true;
                    }
                }
                catch (Exception ex)
                {
                    // Errors during shutdown are only logged, so the user sees no message.
                    logger.Error("ManualDelivery btnReturn_Click :" + ex.Message);
                }
            }
        }

        #endregion

    
        /// <summary>
        /// 发送下一个商品显示
        /// </summary>
        /// <param name="ParObject"></param>
        private void SendNext(Object ParObject) 
        {
            // An empty product number marks the last item; it is logged differently but still sent
            // to the display.
            string productNo = ParObject.ToString();
            if(!string.IsNullOrEmpty(productNo))
                LogHelpler.WriteLog("当前绿灯产品"+productNo);
            else
                LogHelpler.WriteLog("(最后一个)");
            // Sends the product number to the PTL display; any message from the call lands in msg.
            MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_ListDspDigit5(productNo, ref msg);
        }


        /// <summary>
        /// 分拣商品列表传递
        /// </summary>
        /// <param name="ParObject"></param>
        private void SendProductList(Object ParObject)
        {

            // The argument must be a list of DeliveryCommandItemDtlModel, as passed from the load
            // handler.
            List<DeliveryCommandItemDtlModel> productList = (List<DeliveryCommandItemDtlModel>)ParObject;
            List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel> test = null;
            // A JSON round trip converts this program's item type into the PTL API's type of the
            // same name by matching property names.
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(productList);

            test = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel>>(jsonStr);

            // The call returns true on success; on failure msg holds the text that is logged.
            if (MES.WMS.Common.SPMES_PTL_API.SPMES_PTL.SPMES_PTL_DspDigit5ListInit(test,ref msg))
            {
                LogHelpler.WriteLog("分拣列表传递成功");
            }
            else
            {
                LogHelpler.WriteLog("配送商品传递错误"+msg);
            }

        }


    }

}
