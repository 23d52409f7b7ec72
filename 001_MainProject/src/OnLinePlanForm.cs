/*
 * Lets the operator pick one store delivery plan and one product delivery plan from the back end
 * for automatic delivery. On load, two GET requests for the logged-in store and scale fill two
 * lists, each with a matching model list kept in the same order. OK copies the selected models
 * into the public dpm and pdpm fields and closes with DialogResult.OK, so a caller should read
 * those fields only after that result.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MainProject
{
    /// <summary>
    /// 自动配送计划选择：门店配送计划(dpm)与商品配送计划(pdpm)，确定后 DialogResult.OK
    /// </summary>
    public class OnLinePlanForm : Form
    {
        /// <summary>
        /// Stays null unless OK is pressed with both lists selected.
        /// </summary>
        public DeliveryPlanModel dpm = null;
        public ProductDeliveryPlanModel pdpm = null;

        /// <summary>
        /// storePlans and productPlans match their list boxes item for item, because each model is
        /// added just before its display row; the index lookups in btnOk_Click rely on this.
        /// </summary>
        private List<DeliveryPlanModel> storePlans = new List<DeliveryPlanModel>();
        private List<ProductDeliveryPlanModel> productPlans = new List<ProductDeliveryPlanModel>();
        private System.Windows.Forms.Label lblStorePlan;
        private System.Windows.Forms.Label lblProductPlan;
        private System.Windows.Forms.ListBox lstStorePlan;
        private System.Windows.Forms.ListBox lstProductPlan;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        public OnLinePlanForm()
        {
            InitializeComponent();
        }

        private void OnLinePlanForm_Load(object sender, EventArgs e)
        {
            try
            {
                // PRODUCT_STORE_ID is sent as factoryId; for example, store 12 and scale 3 give
                // the query factoryId=12&scaleId=3.
                string query = "?factoryId=" + UserLoginModel.PRODUCT_STORE_ID + "&scaleId=" + UserLoginModel.SCALE_ID;
                string url = Program.cfg["url"].ToString() + "api/system/factory/delivery/";
                foreach (JObject row in GetData(url + "selectStorePlan" + query))
                {
                    storePlans.Add(new DeliveryPlanModel()
                    {
                        DELIVERY_PLAN_ID = row["deliveryPlanId"].ToString(),
                        DESCRIPTION = row["description"].ToString(),
                        FACILITY_NAME = row["facilityName"].ToString(),
                        PSC_CONVER = row["pscConver"].ToString()
                    });
                    lstStorePlan.Items.Add(row["deliveryPlanId"] + " " + row["description"]);
                }
                // If the store-plan request throws, this request is never made, and any rows
                // already added stay in place.
                foreach (JObject row in GetData(url + "selectProductPlan" + query))
                {
                    productPlans.Add(new ProductDeliveryPlanModel()
                    {
                        PLAN_ID = row["planId"].ToString(),
                        PLAN_NAME = row["planName"].ToString()
                    });
                    lstProductPlan.Items.Add(row["planId"] + " " + row["planName"]);
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox("网络异常，请稍后再试！" + ex.Message, "提示信息", MsgBoxType.OK, 5);
            }
        }

        private List<JObject> GetData(string url)
        {
            // Both requests expect an envelope with code, msg and data; data must be a JSON array
            // of objects.
            JObject jo = (JObject)JsonConvert.DeserializeObject(RestClient.getHttp(url));
            if (jo["code"].ToString() != "0")
            {
                throw new Exception(jo["msg"].ToString());
            }
            return JsonConvert.DeserializeObject<List<JObject>>(jo["data"].ToString());
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, and both lists must have a selection
            // before OK can succeed.
            if (lstStorePlan.SelectedIndex < 0 || lstProductPlan.SelectedIndex < 0)
            {
                MessageUtil.ShowMessageBox("请选择门店配送计划和商品配送计划！", "提示信息", MsgBoxType.OK, 5);
                return;
            }
            dpm = storePlans[lstStorePlan.SelectedIndex];
            pdpm = productPlans[lstProductPlan.SelectedIndex];
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // dpm and pdpm are not touched, so after Cancel they are still null.
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.lblStorePlan = new System.Windows.Forms.Label();
            this.lblProductPlan = new System.Windows.Forms.Label();
            this.lstStorePlan = new System.Windows.Forms.ListBox();
            this.lstProductPlan = new System.Windows.Forms.ListBox();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.lblStorePlan.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lblStorePlan.Location = new System.Drawing.Point(20, 15);
            this.lblStorePlan.Size = new System.Drawing.Size(300, 30);
            this.lblStorePlan.Text = "门店配送计划";
            this.lblProductPlan.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lblProductPlan.Location = new System.Drawing.Point(340, 15);
            this.lblProductPlan.Size = new System.Drawing.Size(300, 30);
            this.lblProductPlan.Text = "商品配送计划";
            this.lstStorePlan.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lstStorePlan.Location = new System.Drawing.Point(20, 50);
            this.lstStorePlan.Name = "lstStorePlan";
            this.lstStorePlan.Size = new System.Drawing.Size(300, 300);
            this.lstProductPlan.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.lstProductPlan.Location = new System.Drawing.Point(340, 50);
            this.lstProductPlan.Name = "lstProductPlan";
            this.lstProductPlan.Size = new System.Drawing.Size(300, 300);
            this.btnOk.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnOk.Location = new System.Drawing.Point(180, 370);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(130, 55);
            this.btnOk.Text = "确  定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Location = new System.Drawing.Point(350, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(130, 55);
            this.btnCancel.Text = "取  消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(660, 445);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lstProductPlan);
            this.Controls.Add(this.lstStorePlan);
            this.Controls.Add(this.lblProductPlan);
            this.Controls.Add(this.lblStorePlan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OnLinePlanForm";
            this.Text = "配送计划选择";
            this.Load += new System.EventHandler(this.OnLinePlanForm_Load);
            this.ResumeLayout(false);
        }
    }
}
