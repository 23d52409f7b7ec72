/*
 * 门店要货单列表(线上)：列出一个门店的要货单，确定后取新配送单号并打开该单的手动配送界面。
 */
using MainProject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PosCommons.OperateIniFile;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineOrderData : Form
    {
        /// <summary>
        /// Base address of the service; every request appends a relative "api/..." path straight
        /// onto it, so the value must already end with a path separator.
        /// </summary>
        private string UrlStr = "";
        private string FactoryName = "";
        private string StoreId = "";
        /// <summary>
        /// FactoryID and scaleId are read from pos.ini once, when the form is built, and fall back
        /// to an empty string when the key is absent.
        /// </summary>
        private string FactoryID = OperateIniFile.ReadIniData("System", "marketid", "", ".\\pos.ini");
        private string scaleId = OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");
        /// <summary>
        /// Bound to gcData; the grid columns find values by FieldName, so the property names here
        /// must keep matching DOC_ID, STORE_NAME, POSTING_DATE and PS_MODE.
        /// </summary>
        private List<OrderRow> orderList = new List<OrderRow>();
        private Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 要货单列表的一行
        /// </summary>
        private class OrderRow
        {
            public string DOC_ID { get; set; }
            public string STORE_NAME { get; set; }
            public string POSTING_DATE { get; set; }
            public string PS_MODE { get; set; }
            /// <summary>
            /// Not shown in the grid but carried along so the confirm handler can pass it to the
            /// delivery form.
            /// </summary>
            public string GEO_NAME { get; set; }
        }

        public OnLineOrderData(string url, string factory, string storeId)
        {
            InitializeComponent();
            UrlStr = url;
            FactoryName = factory;
            StoreId = storeId;
        }

        private void OnLineOrderData_Load(object sender, EventArgs e)
        {
            try
            {
                string url = UrlStr + "api/system/factory/delivery/selectOrderList?factoryId=" + FactoryID + "&productStoreId=" + StoreId + "&scaleId=" + scaleId;
                JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
                // A "code" other than "0" means the server refused; its "msg" is shown and the
                // grid stays empty.
                if (jo["code"].ToString() != "0")
                {
                    MessageUtil.ShowMessageBox(jo["msg"].ToString(), "提示信息");
                    return;
                }
                // Each row must carry all five keys: a missing one yields null, ToString throws,
                // and the catch below logs it and shows the generic error.
                foreach (JObject row in JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString()))
                {
                    OrderRow or = new OrderRow();
                    or.DOC_ID = row["docId"].ToString();
                    or.STORE_NAME = row["storeName"].ToString();
                    or.POSTING_DATE = row["postingDate"].ToString();
                    or.PS_MODE = row["psMode"].ToString();
                    or.GEO_NAME = row["geoName"].ToString();
                    orderList.Add(or);
                }
                gcData.DataSource = orderList;
            }
            catch (Exception ex)
            {
                logger.Error("加载要货单异常:" + ex.Message);
                MessageUtil.ShowMessageBox("加载要货单异常，请稍后再试！", "提示信息");
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // With no rows there is no focused row to cast, so nothing happens.
                if (gvData.RowCount <= 0)
                {
                    return;
                }
                OrderRow order = (OrderRow)gvData.GetFocusedRow();
                string url = UrlStr + "api/system/factory/delivery/getNewDocId?scaleId=" + scaleId;
                JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
                if (jo["code"].ToString() != "0")
                {
                    MessageUtil.ShowMessageBox(jo["msg"].ToString(), "提示信息");
                    return;
                }
                // The new document number from getNewDocId is the second argument; the other
                // values come from the focused row and this form's fields.
                OnLineManualDelivery md = new OnLineManualDelivery(UrlStr, jo["data"].ToString(), FactoryName, order.STORE_NAME, order.DOC_ID, StoreId, order.GEO_NAME, order.POSTING_DATE);
                // ShowDialog blocks until the delivery form closes; this form stays hidden
                // meanwhile and closes afterwards, so the user does not come back to the list.
                this.Hide();
                md.ShowDialog();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
