using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.Model.DistributeModel;
using PtlItemModel = MES.WMS.Common.SPMES_PTL_API.DeliveryCommandItemDtlModel;
using SPMES_PTL = MES.WMS.Common.SPMES_PTL_API.SPMES_PTL;
using PosCommons;

namespace ManualDistribute {
    public partial class OnLineManualDeliveryForm : Form {
        private PosCommons.Moudule.BaseForm formParent;
        private PosCommons.CommonMethod.ScaleHelpers sHelper;
        public string DMode;
        public string cbtypeValue;
        public string cbModeValue;
        public string cbPlanValue;
        public string cbChargingValue;
        public string storeStatusId;
        public string productStoreTypeId;
        public string brandCode;
        public static string psmode;
        private int texts;
        private MainProject.OnLineNavigation formBase;
        public string FactoryName;
        private const string dll_name = "sg_pos_ad_dll.dll";
        private string msg;

        private Panel panel1;
        private GridControl gcData;
        private GridView gvData;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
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
        private SimpleButton btnChoiceStore;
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
        private PosCommons.UI.CircleLabel clblZero;
        private PosCommons.UI.CircleLabel clblTara;
        private PosCommons.UI.CircleLabel clblStable;
        private Label lblMessage;
        private Panel panel_category;
        private LabelControl lblBoxDeviationMessage;
        private Label label30;
        private Label label4;
        private Label label7;
        private Label label5;
        private SimpleButton btnProductDown;
        private SimpleButton btnProductUp;
        private PosCommons.UI.SoundButton btnCategoryUp;
        private PosCommons.UI.SoundButton btnCategoryDown;
        private PosCommons.UI.SoundButton btncategory_3;
        private PosCommons.UI.SoundButton btncategory_1;
        private PosCommons.UI.SoundButton btncategory_2;
        private PosCommons.UI.SoundButton btncategory_0;
        private TextEdit txtQuantity;
        private Label vaCb4;
        private Label vaCb3;
        private Label vaCb2;
        private Label vaCb1;
        private SimpleButton simpleButton1;
        private TextEdit txtDeliveryQuantity;
        private GridColumn gridColumn1;

        [DllImport( dll_name, EntryPoint = "read_standard", CharSet = CharSet.Ansi )]
        private static extern int read_standard( byte[] sbweight );

        [DllImport( dll_name, EntryPoint = "send_zero", CharSet = CharSet.Ansi )]
        private static extern int send_zero();

        [DllImport( dll_name, EntryPoint = "send_tare", CharSet = CharSet.Ansi )]
        private static extern int send_tare( string arg0 );

        [DllImport( "kernel32", EntryPoint = "GetPrivateProfileString" )]
        private static extern int GetPrivateProfileString( string section, string key, string defVal, StringBuilder retVal, int size, string filePath );

        [DllImport( "kernel32", EntryPoint = "WritePrivateProfileString" )]
        private static extern long WritePrivateProfileString( string section, string key, string val, string filePath );

        private string comStoreId = PosCommons.Module.UtilCommons.iniReadValue( "System", "marketid" );
        private string maxWcWeight = PosCommons.Module.UtilCommons.iniReadValue( "System", "maxWcWeight" );
        public ProductDeliveryPlanModel pdpmo = null;
        private List<ProductModel> proList = new List<ProductModel>();
        private int currentPage = 1;
        private int pageSize = 34;
        private int pageNumber = 0;
        private int currentPageNumber = 0;
        private PosCommons.Model.ProductStore.ProductStoreModel psm = null;
        private DistributeHeaderModel OrderHeaderModel = null;
        private MovementTypeModel fm = null;
        private List<DeliveryItemDtlModel> dimList = null;
        private DeliveryHeaderDtlModel headerM = null;
        private ManualDeliveryModel dmodel = new ManualDeliveryModel();
        private ProductModel pm = null;
        private List<DeliveryBoxModel> dbm = null;
        private string docId = string.Empty;
        private int pageS = 6;
        private int currentP = 1;
        private int pageT = 0;
        private DeliveryCommandHeaderDtlModel deliveryCommandHeaderModel = null;
        private List<DeliveryCommandItemDtlModel> deliveryCommandItemModel = null;
        private bool IS_CARRY_BOX = false;
        private decimal tWeight = 0m;
        private string startTime = null;
        private string endTime = null;
        private Logger logger = LogManager.GetCurrentClassLogger();
        private List<ZdevParamContent> categoryList = null;
        private List<PosCommons.UI.SoundButton> cbuttons = new List<PosCommons.UI.SoundButton>();
        private int currentCategoryPage = 1;
        private Thread thread = null;
        private int minquantity = 0;
        private string scaleId = PosCommons.OperateIniFile.OperateIniFile.ReadIniData( "System", "scaleId", "", ".\\pos.ini" );
        private string subScreen = PosCommons.OperateIniFile.OperateIniFile.ReadIniData( "Config", "subScreen", "", ".\\pos.ini" );
        private Dictionary<string, Dictionary<string, string>> map = new Dictionary<string, Dictionary<string, string>>();
        public string KGConver = "";
        public string psConver = "";
        public decimal quantityStr = 0m;
        private PosCommons.CustomerScreen.OnLineSubScreenCustomerScreen onLineSubCustomerScreen = null;
        public string UrlStr = "";
        private string FactoryID = PosCommons.OperateIniFile.OperateIniFile.ReadIniData( "System", "marketid", "", ".\\pos.ini" );
        private List<PrintTemplate.Model.DeliveryHeaderPModel> headers = null;
        private List<PrintTemplate.Model.DeliveryItemPModel> items = null;
        private List<PrintTemplate.Model.DeliveryBModel> boxItems = null;
        public string BrandName = "";
        public string DanStoreName = "";
        public string StoreType = "";
        public string NewDocId = "";
        private Thread threadScale = null;
        private bool quitFlag = false;
        private int lastStableTickCount = 0;
        private bool isPreviousStable = false;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OnLineManualDeliveryForm() {
            InitializeComponent();
        }

        public OnLineManualDeliveryForm( MainProject.OnLineNavigation bmf, string url, string factory ) {
            InitializeComponent();
            formBase = bmf;
            UrlStr = url;
            FactoryName = factory;
        }

        private void btnReturn_Click( object sender, EventArgs e ) {
            if (PosCommons.UI.MessageUtil.ShowMessageBox( "您确定要退出[" + label9.Text + "]业务么?", "提示信息", PosCommons.UI.MessageBoxButton.OKCancel, 0 ) != DialogResult.OK) {
                return;
            }
            try {
                if (PosCommons.Model.Temp.AttratiItem.scaleType == "SG") {
                    killWeightThread();
                } else if (sHelper != null) {
                    sHelper.ReleaseResourse();
                }
                if (onLineSubCustomerScreen != null) {
                    onLineSubCustomerScreen.CloseForm();
                }
                if (!string.IsNullOrEmpty( AttrClass.controllerIp )) {
                    SPMES_PTL.SPMES_PTL_Disconnect( AttrClass.controllerIp );
                    AttrClass.isNotOpen = true;
                }
                MainProject.OnLineNavigation navigation = new MainProject.OnLineNavigation();
                this.Hide();
                navigation.ShowDialog();
                Close();
                base.Dispose();
            } catch (Exception ex) {
                logger.Debug( "自动分拣界面退出异常：" + ex.Message );
            }
        }

        private void SendNext( object ParObject ) {
            string productCode = ParObject.ToString();
            if (!string.IsNullOrEmpty( productCode )) {
                LogHelpler.WriteLog( "当前绿灯产品" + productCode );
            } else {
                LogHelpler.WriteLog( "(最后一个)" );
            }
            SPMES_PTL.SPMES_PTL_ListDspDigit5( productCode, ref msg );
        }

        private void SendProductList( object ParObject ) {
            List<DeliveryCommandItemDtlModel> commandItems = (List<DeliveryCommandItemDtlModel>)ParObject;
            string json = JsonConvert.SerializeObject( commandItems );
            List<PtlItemModel> ptlItems = JsonConvert.DeserializeObject<List<PtlItemModel>>( json );
            if (SPMES_PTL.SPMES_PTL_DspDigit5ListInit( ptlItems, ref msg )) {
                LogHelpler.WriteLog( "分拣列表传递成功" );
            } else {
                LogHelpler.WriteLog( "配送商品传递错误" + msg );
            }
        }

        private void ManualDelivery_Load( object sender, EventArgs e ) {
            try {
                string url = UrlStr.ToString() + "api/system/factory/delivery/selectProductType";
                string response = MainProject.RestClient.getHttp( url );
                JObject result = (JObject)JsonConvert.DeserializeObject( response );
                string code = result["code"].ToString();
                string message = result["msg"].ToString();
                if (code != "0") {
                    PosCommons.UI.TipsDialog.show( "提示信息", message );
                    PosCommons.UI.TipsDialog.second = 5;
                    PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
                    return;
                }

                List<JObject> rows = JsonConvert.DeserializeObject<List<JObject>>( result["data"].ToString() );
                if (rows == null || rows.Count == 0) {
                    return;
                }

                categoryList = new List<ZdevParamContent>();
                foreach (JObject row in rows) {
                    ZdevParamContent category = new ZdevParamContent();
                    string dictValue = row["dictValue"].ToString();
                    if (!string.IsNullOrEmpty( dictValue )) {
                        category.FL_CODE = dictValue;
                    }
                    string dictLabel = row["dictLabel"].ToString();
                    if (!string.IsNullOrEmpty( dictLabel )) {
                        category.FX_NAME = dictLabel;
                    }
                    categoryList.Add( category );
                }

                cbuttons.Add( btncategory_0 );
                cbuttons.Add( btncategory_1 );
                cbuttons.Add( btncategory_2 );
                cbuttons.Add( btncategory_3 );
                int shown = Math.Min( categoryList.Count, cbuttons.Count );
                for (int i = 0; i < shown; i++) {
                    cbuttons[i].Text = categoryList[i].FX_NAME;
                    cbuttons[i].Tag = categoryList[i].FL_CODE;
                }
                foreach (PosCommons.UI.SoundButton button in cbuttons) {
                    button.Click += btnCategory_Click;
                }

                lblFacilityName.Text = FactoryName;
                onLineSubCustomerScreen = new PosCommons.CustomerScreen.OnLineSubScreenCustomerScreen();
                onLineSubCustomerScreen.LoadForm( label9.Text );
                gcData.DataSource = dimList;
                ObtainTemporaryTable();

                if (onLineSubCustomerScreen != null) {
                    onLineSubCustomerScreen.DeliveryBindData( dimList, gvData.FocusedRowHandle );
                    if (psm != null) {
                        onLineSubCustomerScreen.StoreData( psm.STORE_NAME );
                    }
                    if (deliveryCommandItemModel != null) {
                        if (deliveryCommandItemModel.Count >= gvData.RowCount) {
                            onLineSubCustomerScreen.PlanBindData( deliveryCommandItemModel, gvData.RowCount );
                            if (!string.IsNullOrEmpty( AttrClass.controllerIp )) {
                                List<DeliveryCommandItemDtlModel> remaining = deliveryCommandItemModel.Skip( gvData.RowCount ).ToList();
                                Thread sendThread = new Thread( SendProductList );
                                sendThread.Start( remaining );
                            }
                        } else {
                            onLineSubCustomerScreen.PlanBindData( deliveryCommandItemModel, deliveryCommandItemModel.Count - 1 );
                        }
                    }
                }

                if (gvData.RowCount > 0) {
                    cbCarryBox.Checked = IS_CARRY_BOX;
                    cbCarryBox.Enabled = false;
                }
                if (psm != null) {
                    btnCategory_Click( btncategory_0, null );
                }
            } catch (Exception ex) {
                logger.Error( "加载分类信息异常:" + ex.Message );
                PosCommons.UI.TipsDialog.show( "提示信息", "加载分类信息异常，请稍后再试！" );
                PosCommons.UI.TipsDialog.second = 5;
                PosCommons.UI.TipsDialog.dialog.timer1.Enabled = true;
            }
        }

        private void btnChoiceProductDelete_Click( object sender, EventArgs e ) {
            try {
                if (gvData.RowCount <= 0) {
                    return;
                }
                bool isSgScale = PosCommons.Model.Temp.AttratiItem.scaleType == "SG";
                DeliveryItemDtlModel item = (DeliveryItemDtlModel)gvData.GetFocusedRow();
                if (item.BOX_ID.GetValueOrDefault() > 0) {
                    PosCommons.UI.MessageUtil.ShowMessageBox( "该商品已进行整筐称重,不能删除!", "提示信息", 5 );
                    return;
                }
                if (PosCommons.UI.MessageUtil.ShowMessageBox( "您确定要删除[" + item.PRODUCT_NAME + "]么?", "提示信息", PosCommons.UI.MessageBoxButton.OKCancel, 0 ) == DialogResult.OK) {
                    bool takenOut = !cbCarryBox.Checked
                        || PosCommons.UI.MessageUtil.ShowMessageBox( "整筐称重模式下,必须先将商品从筐中拿出.商品是否已拿出?", "提示信息", PosCommons.UI.MessageBoxButton.OKCancel, 0 ) == DialogResult.OK;
                    if (takenOut) {
                        int focusedRow = gvData.FocusedRowHandle;
                        string isWeight = PosCommons.Model.UserModel.UserLoginModel.IS_WEIGHT;
                        if (string.IsNullOrEmpty( isWeight ) || !isWeight.Equals( "N" )) {
                            if (isSgScale) {
                                double productWeight = Convert.ToDouble( lblProductWeight.Text );
                                int tareResult = send_tare( "0.1" );
                            } else {
                                double grossWeight = sHelper.m_Client.Terminal.CurrentScale.CurrentScaleWeight.GrossWeight.WeightValue;
                                sHelper.TareScale( grossWeight, true );
                            }
                        }
                        gvData.DeleteSelectedRows();
                        gvData.FocusedRowHandle = focusedRow == 0 ? 0 : focusedRow - 1;
                        deleteTemp();
                        if (gvData.RowCount > 0) {
                            saveDeliveryCommandItem();
                        }
                        if (onLineSubCustomerScreen != null) {
                            onLineSubCustomerScreen.DeliveryBindData( dimList, gvData.FocusedRowHandle );
                        }
                    }
                }
                if (gvData.RowCount <= 0) {
                    cbCarryBox.Enabled = true;
                }
            } catch (Exception ex) {
                PosCommons.UI.MessageUtil.ShowMessageBox( ex.Message, "提示信息", 5 );
            }
        }
    }
}
