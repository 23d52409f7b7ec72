/*
 * Lets the user pick a product delivery plan, and in one mode also a delivery plan, in a modal
 * dialog whose choices the caller reads back after an OK result. On load it fills the product plan
 * grid from DbBLL. With choiceDeliveryPlan true it also queries delivery plans for the current
 * store and gives each one the store's first WAREHOUSE facility; otherwise it hides that grid.
 * Focus changes write the focused rows into pdpm and dpm, which Confirm checks before returning
 * OK.
 */
using ManualDistribute.BLL;
using PosCommons.Database;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace ManualDistribute
{
    /// <summary>
    /// 商品配送计划选择：本秤配送窗口下的商品计划 pdpm；
    /// 自动配送时(ProductPlan(true))同时选配送计划 dpm(配送计划门店有要货单的计划与商品目录，出库仓库为本配送中心的仓库)
    /// </summary>
    public class ProductPlan : Form
    {
        /// <summary>
        /// Filled through the ref argument of DbBLL.DeliveryProductPlanData; when it comes back
        /// null or empty the product grid is left unbound.
        /// </summary>
        List<ProductDeliveryPlanModel> list = null;
        List<DeliveryPlanModel> deliveryPlans = null;
        /// <summary>
        /// Set only by the bool constructor; the parameterless one leaves it false, which hides the
        /// delivery plan grid and skips the dpm check in Confirm.
        /// </summary>
        private bool choiceDeliveryPlan = false;
        /// <summary>
        /// Read by the caller after ShowDialog returns OK; each holds the last focused row of its
        /// grid and is never reset to null here.
        /// </summary>
        public ProductDeliveryPlanModel pdpm = null;
        public DeliveryPlanModel dpm = null;

        public ProductPlan()
        {
            InitializeComponent();
        }

        public ProductPlan(bool choiceDeliveryPlan)
        {
            this.choiceDeliveryPlan = choiceDeliveryPlan;
            InitializeComponent();
        }

        private void ProductPlan_Load(object sender, EventArgs e)
        {
            try
            {
                ReturnBaseModel rbm = DbBLL.DeliveryProductPlanData(UserLoginModel.PRODUCT_STORE_ID, ref list);
                // Any flag other than "S" ends the load after the message, so no grid is bound and
                // the delivery plan grid stays visible even in product-only mode.
                if (!rbm.flag.Equals("S"))
                {
                    MessageUtil.ShowMessageBox(rbm.msg, "提示信息");
                    return;
                }
                if (list != null && list.Count > 0)
                {
                    this.gcData.DataSource = list;
                }
                // In product-only mode the product grid, which the designer places at x=330 with
                // width 329, moves to x=0 and takes the full client width (659 by default).
                if (!choiceDeliveryPlan)
                {
                    gcDeliveryPlan.Visible = false;
                    gcData.Left = 0;
                    gcData.Width = this.ClientSize.Width;
                    return;
                }

                label1.Text = "配 送 计 划 选 择";
                DataBase db = new DataBase();
                SqlParameter[] param = new SqlParameter[] { new SqlParameter("@PRODUCT_STORE_ID", UserLoginModel.PRODUCT_STORE_ID) };
                // Returns distinct plan document IDs, used as both ID and description. It joins
                // enabled plan items to command headers whose source store is the current store
                // and whose target store is the item's store.
                deliveryPlans = db.GetDataSql<DeliveryPlanModel>(" SELECT DISTINCT DPI.DOC_ID AS DELIVERY_PLAN_ID,DPI.DOC_ID AS DESCRIPTION,DCH.PROD_CATALOG_ID FROM DELIVERY_PLAN_ITEM DPI INNER JOIN DELIVERY_COMMAND_HEADER DCH ON DCH.PRODUCT_STORE_ID_TO=DPI.PRODUCT_STORE_ID WHERE DPI.ENABLED='Y' AND DCH.PRODUCT_STORE_ID=@PRODUCT_STORE_ID ORDER BY DELIVERY_PLAN_ID ", param);
                List<MovementTypeModel> mtmi = null;
                ReturnBaseModel mtm = DbBLL.MovementTypeDeliveryData(UserLoginModel.PRODUCT_STORE_ID, ref mtmi);
                MovementTypeModel fm = null;
                if (mtm.flag == "S" && mtmi != null)
                {
                    // Takes the first movement type with facility type WAREHOUSE; if the lookup
                    // fails or finds none, the facility fields are left as the query produced
                    // them.
                    fm = mtmi.FirstOrDefault(p => p.FACILITY_TYPE_ID.Equals("WAREHOUSE"));
                }
                if (deliveryPlans != null && deliveryPlans.Count > 0)
                {
                    if (fm != null)
                    {
                        foreach (DeliveryPlanModel plan in deliveryPlans)
                        {
                            plan.FACILITY_ID = fm.FACILITY_ID;
                            plan.FACILITY_NAME = fm.FACILITY_NAME;
                        }
                    }
                    this.gcDeliveryPlan.DataSource = deliveryPlans;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void gvDeliveryPlan_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The RowCount guard keeps an empty grid from overwriting dpm.
            if (gvDeliveryPlan.RowCount > 0)
            {
                this.dpm = (DeliveryPlanModel)this.gvDeliveryPlan.GetFocusedRow();
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                this.pdpm = (ProductDeliveryPlanModel)this.gvData.GetFocusedRow();
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The delivery plan is checked first, so with nothing selected the user sees its
            // message before the product plan one.
            if (choiceDeliveryPlan && dpm == null)
            {
                MessageUtil.ShowMessageBox("请选择配送计划.", "信息提示", MsgBoxType.Error);
                return;
            }
            if (pdpm == null)
            {
                MessageUtil.ShowMessageBox("请选择商品计划.", "信息提示", MsgBoxType.Error);
                return;
            }
            // On a modal form this closes the dialog and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // The designer sets this button's DialogResult to Cancel, so the caller never sees OK
            // from this path.
            this.Close();
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraGrid.GridControl gcDeliveryPlan;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDeliveryPlan;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_delivery_plan_id;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_prod_catalog_id;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_plan_id;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_plan_name;

        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.gcDeliveryPlan = new DevExpress.XtraGrid.GridControl();
            this.gvDeliveryPlan = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_delivery_plan_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_prod_catalog_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcData = new DevExpress.XtraGrid.GridControl();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_plan_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_plan_name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDeliveryPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDeliveryPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel2.Controls.Add(this.btnReturn);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(659, 45);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(4, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(189, 21);
            this.label1.Text = "商 品 计 划 选 择";
            // 
            // btnReturn
            // 
            this.btnReturn.AllowFocus = false;
            this.btnReturn.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnReturn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnReturn.Location = new System.Drawing.Point(517, 4);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(118, 36);
            this.btnReturn.Text = "退出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // gcDeliveryPlan
            // 
            this.gcDeliveryPlan.Location = new System.Drawing.Point(0, 46);
            this.gcDeliveryPlan.MainView = this.gvDeliveryPlan;
            this.gcDeliveryPlan.Name = "gcDeliveryPlan";
            this.gcDeliveryPlan.Size = new System.Drawing.Size(326, 330);
            this.gcDeliveryPlan.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDeliveryPlan});
            // 
            // gvDeliveryPlan
            // 
            this.gvDeliveryPlan.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.gvDeliveryPlan.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gvDeliveryPlan.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvDeliveryPlan.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvDeliveryPlan.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F);
            this.gvDeliveryPlan.Appearance.Row.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gvDeliveryPlan.Appearance.Row.Options.UseFont = true;
            this.gvDeliveryPlan.Appearance.Row.Options.UseForeColor = true;
            this.gvDeliveryPlan.ColumnPanelRowHeight = 35;
            this.gvDeliveryPlan.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_delivery_plan_id,
            this.gridColumn_prod_catalog_id});
            this.gvDeliveryPlan.GridControl = this.gcDeliveryPlan;
            this.gvDeliveryPlan.Name = "gvDeliveryPlan";
            this.gvDeliveryPlan.OptionsView.ShowGroupPanel = false;
            this.gvDeliveryPlan.RowHeight = 30;
            this.gvDeliveryPlan.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDeliveryPlan_FocusedRowChanged);
            // 
            // gridColumn_delivery_plan_id
            // 
            this.gridColumn_delivery_plan_id.Caption = "配送计划";
            this.gridColumn_delivery_plan_id.FieldName = "DELIVERY_PLAN_ID";
            this.gridColumn_delivery_plan_id.Name = "gridColumn_delivery_plan_id";
            this.gridColumn_delivery_plan_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_delivery_plan_id.Visible = true;
            this.gridColumn_delivery_plan_id.VisibleIndex = 0;
            this.gridColumn_delivery_plan_id.Width = 150;
            // 
            // gridColumn_prod_catalog_id
            // 
            this.gridColumn_prod_catalog_id.Caption = "商品目录";
            this.gridColumn_prod_catalog_id.FieldName = "PROD_CATALOG_ID";
            this.gridColumn_prod_catalog_id.Name = "gridColumn_prod_catalog_id";
            this.gridColumn_prod_catalog_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_prod_catalog_id.Visible = true;
            this.gridColumn_prod_catalog_id.VisibleIndex = 1;
            this.gridColumn_prod_catalog_id.Width = 150;
            // 
            // gcData
            // 
            this.gcData.Location = new System.Drawing.Point(330, 46);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(329, 330);
            this.gcData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            // 
            // gvData
            // 
            this.gvData.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.gvData.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gvData.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvData.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvData.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F);
            this.gvData.Appearance.Row.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gvData.Appearance.Row.Options.UseFont = true;
            this.gvData.Appearance.Row.Options.UseForeColor = true;
            this.gvData.ColumnPanelRowHeight = 35;
            this.gvData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_plan_id,
            this.gridColumn_plan_name});
            this.gvData.GridControl = this.gcData;
            this.gvData.Name = "gvData";
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 30;
            this.gvData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvData_FocusedRowChanged);
            // 
            // gridColumn_plan_id
            // 
            this.gridColumn_plan_id.Caption = "计划编号";
            this.gridColumn_plan_id.FieldName = "PLAN_ID";
            this.gridColumn_plan_id.Name = "gridColumn_plan_id";
            this.gridColumn_plan_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_plan_id.Visible = true;
            this.gridColumn_plan_id.VisibleIndex = 0;
            this.gridColumn_plan_id.Width = 120;
            // 
            // gridColumn_plan_name
            // 
            this.gridColumn_plan_name.Caption = "计划名称";
            this.gridColumn_plan_name.FieldName = "PLAN_NAME";
            this.gridColumn_plan_name.Name = "gridColumn_plan_name";
            this.gridColumn_plan_name.OptionsColumn.AllowEdit = false;
            this.gridColumn_plan_name.Visible = true;
            this.gridColumn_plan_name.VisibleIndex = 1;
            this.gridColumn_plan_name.Width = 180;
            // 
            // btnConfirm
            // 
            this.btnConfirm.AllowFocus = false;
            this.btnConfirm.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConfirm.Appearance.Options.UseFont = true;
            this.btnConfirm.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnConfirm.Location = new System.Drawing.Point(517, 382);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(130, 62);
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // ProductPlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(659, 452);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.gcData);
            this.Controls.Add(this.gcDeliveryPlan);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProductPlan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProductPlan";
            this.Load += new System.EventHandler(this.ProductPlan_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDeliveryPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDeliveryPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
