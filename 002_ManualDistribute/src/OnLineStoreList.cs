/*
 * 手动配送的门店/要货单选择(线上)：加载门店列表，选中门店后加载该门店的要货单，
 * 确定时取新配送单号，并把门店(psm)、要货单(OrderHeaderModel)、业务日期(md)和新单号(NewOrderNo)交给手动配送界面。
 */
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.ProductStore;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineStoreList : Form
    {
        /// <summary>
        /// 业务日期(yyyy-MM-dd)
        /// </summary>
        public static string md = "";

        /// <summary>
        /// 新配送单号
        /// </summary>
        public static string NewOrderNo = "";

        /// <summary>
        /// Built only in btnConfirm_Click from the focused order row, so it stays null unless the
        /// dialog ends with OK.
        /// </summary>
        public DistributeHeaderModel OrderHeaderModel = null;

        /// <summary>
        /// The current store, set by choiceStore. Because the field is public, a caller can assign
        /// it before the form loads, and the load step then keeps that store instead of picking the
        /// first one.
        /// </summary>
        public ProductStoreModel psm = null;

        /// <summary>
        /// Base address given to the constructor; each endpoint path such as "api/system/..." is
        /// appended to it directly with no separator added.
        /// </summary>
        private string UrlStr = "";
        /// <summary>
        /// Read from the System section of pos.ini once per form instance and sent as query
        /// parameters on the requests; the marketid value goes out as factoryId.
        /// </summary>
        private string FactoryID = OperateIniFile.ReadIniData("System", "marketid", "", ".\\pos.ini");
        private string scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");
        private List<ProductStoreModel> storeList = new List<ProductStoreModel>();
        private List<OrderRow> orderList = new List<OrderRow>();
        /// <summary>
        /// The order row handed over on confirm; choiceStore resets it to null, then sets it to the
        /// first row, and focus changes in the order grid replace it.
        /// </summary>
        private OrderRow order = null;
        private Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 要货单列表的一行
        /// </summary>
        private class OrderRow
        {
            public string DOC_ID { get; set; }
            public string POSTING_DATE { get; set; }
            public string PS_MODE { get; set; }
            public string GEO_NAME { get; set; }
        }

        public OnLineStoreList(string url)
        {
            InitializeComponent();
            UrlStr = url;
        }

        private void OnLineStoreList_Load(object sender, EventArgs e)
        {
            try
            {
                // A response whose code is not "0" shows its msg and returns, so the store grid
                // stays unbound and nothing is selected.
                string url = UrlStr + "api/system/factory/delivery/selectStoreList?factoryId=" + FactoryID + "&scaleId=" + scaleId;
                JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
                if (jo["code"].ToString() != "0")
                {
                    MessageUtil.ShowMessageBox(jo["msg"].ToString(), "提示信息");
                    return;
                }
                // Each field is read with ToString and appended in server order; that order later
                // decides which store a typed prefix finds first.
                foreach (JObject row in JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString()))
                {
                    ProductStoreModel store = new ProductStoreModel();
                    store.PRODUCT_STORE_ID = row["productStoreId"].ToString();
                    store.STORE_NAME = row["storeName"].ToString();
                    store.STORE_NAMES = row["storeNames"].ToString();
                    store.BRAND_NAME = row["brandName"].ToString();
                    store.PRODUCT_STORE_TYPE_ID = row["productStoreTypeId"].ToString();
                    store.GEO_NAME = row["geoName"].ToString();
                    storeList.Add(store);
                }
                gcData.DataSource = storeList;
                // Preselects the first store so its orders show without a click; skipped when psm
                // was already set.
                if (storeList.Count > 0 && psm == null)
                {
                    choiceStore(storeList[0]);
                }
            }
            catch (Exception ex)
            {
                logger.Error("加载门店列表异常:" + ex.Message);
                MessageUtil.ShowMessageBox("加载门店列表异常，请稍后再试！", "提示信息");
            }
        }

        /// <summary>
        /// 选中门店，加载该门店的要货单
        /// </summary>
        private void choiceStore(ProductStoreModel store)
        {
            psm = store;
            lblStoreName.Text = store.STORE_NAME;
            // Clearing the old order first means that if the request fails, confirm reports that
            // there is no order, rather than pairing the new store with the previous store's
            // order.
            order = null;
            orderList = new List<OrderRow>();
            string url = UrlStr + "api/system/factory/delivery/selectOrderList?factoryId=" + FactoryID + "&productStoreId=" + store.PRODUCT_STORE_ID + "&scaleId=" + scaleId;
            JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
            // A non-"0" code is not reported here; the grid just shows an empty list and order
            // stays null.
            if (jo["code"].ToString() == "0")
            {
                foreach (JObject row in JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString()))
                {
                    OrderRow or = new OrderRow();
                    or.DOC_ID = row["docId"].ToString();
                    or.POSTING_DATE = row["postingDate"].ToString();
                    or.PS_MODE = row["psMode"].ToString();
                    or.GEO_NAME = row["geoName"].ToString();
                    orderList.Add(or);
                }
            }
            gcOrder.DataSource = null;
            gcOrder.DataSource = orderList;
            if (orderList.Count > 0)
            {
                // Matches the grid's initial focus on the first row, so confirm works without
                // touching the order grid.
                order = orderList[0];
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (gvData.RowCount > 0)
                {
                    ProductStoreModel store = (ProductStoreModel)gvData.GetFocusedRow();
                    // Reference comparison means refocusing the already chosen store does not
                    // request its orders again.
                    if (store != null && store != psm)
                    {
                        choiceStore(store);
                    }
                }
            }
            catch (Exception ex)
            {
                // Request or parse failures from choiceStore are only shown to the user, not
                // logged.
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void gvOrder_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (gvOrder.RowCount > 0)
            {
                order = (OrderRow)gvOrder.GetFocusedRow();
            }
        }

        #region 数字键盘事件
        private void number_Click(object sender, EventArgs e)
        {
            // Appends the pressed button's caption, so each digit button's Text must be the digit
            // itself; the edit then fires txtStoreId_EditValueChanged.
            txtStoreId.Text = txtStoreId.Text + ((DevExpress.XtraEditors.SimpleButton)sender).Text;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (txtStoreId.Text.Length > 0)
            {
                // Drops the last character, for example "123" becomes "12"; an empty box is left
                // as is.
                txtStoreId.Text = txtStoreId.Text.Substring(0, txtStoreId.Text.Length - 1);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtStoreId.Text = "";
        }
        #endregion

        private void txtStoreId_EditValueChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtStoreId.Text))
            {
                // Prefix match in load order: typing "1" focuses the first store whose ID starts
                // with "1". An empty box or no match leaves the focus unchanged.
                ProductStoreModel store = storeList.FirstOrDefault(p => p.PRODUCT_STORE_ID.StartsWith(txtStoreId.Text));
                if (store != null)
                {
                    // GetRowHandle turns the list index into the grid's row handle; the focus
                    // change then runs gvData_FocusedRowChanged, which loads that store's orders.
                    gvData.FocusedRowHandle = gvData.GetRowHandle(storeList.IndexOf(store));
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (psm == null)
                {
                    MessageUtil.ShowMessageBox("请选择门店.", "提示信息");
                    return;
                }
                if (order == null)
                {
                    MessageUtil.ShowMessageBox("门店[" + psm.STORE_NAME + "]没有要货单.", "提示信息");
                    return;
                }
                // A new number is requested only after both checks pass; on a failed response the
                // static values keep whatever they held before.
                string url = UrlStr + "api/system/factory/delivery/getNewDocId?scaleId=" + scaleId;
                JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
                if (jo["code"].ToString() != "0")
                {
                    MessageUtil.ShowMessageBox(jo["msg"].ToString(), "提示信息");
                    return;
                }
                NewOrderNo = jo["data"].ToString();
                // md, like NewOrderNo, is static, so it outlives this form and is shared by every
                // instance.
                md = order.POSTING_DATE;
                OrderHeaderModel = new DistributeHeaderModel();
                OrderHeaderModel.DOC_ID = order.DOC_ID;
                OrderHeaderModel.PS_MODE = order.PS_MODE;
                OrderHeaderModel.GEO_NAME = order.GEO_NAME;
                // Assigning DialogResult closes the modal dialog with OK; the caller then reads
                // psm, OrderHeaderModel, md and NewOrderNo.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way returns Cancel, so the caller should ignore the fields
            // set here.
            this.Close();
        }
    }
}
