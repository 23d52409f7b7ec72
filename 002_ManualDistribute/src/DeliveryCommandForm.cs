/*
 * Lets the user pick one requisition for manual delivery. On load it asks DbBLL for the logged-in
 * store's requisitions and binds them to the grid; the query is limited to the last
 * DeliveryHour.hour hours when that value is set. Moving the grid focus copies the focused row
 * into the public header field. The confirm button sets DialogResult.OK only once header is set,
 * so a caller reads header after ShowDialog returns OK.
 */
using ManualDistribute.BLL;
using PosCommons.CommonMethod;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.UserModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ManualDistribute
{
    /// <summary>
    /// 要货单选择(手动配送)：本配送中心未配送完的要货单，确定后 header 为所选要货单
    /// </summary>
    public class DeliveryCommandForm : Form
    {
        /// <summary>
        /// Filled through the ref argument of DbBLL.DeliveryCommandData; when it stays null or
        /// empty, the grid is given no data source.
        /// </summary>
        List<DeliveryCommandHeaderDtlModel> list = null;
        /// <summary>
        /// The selection the caller reads. It is assigned only in FocusedRowChanged, so it stays
        /// null until the grid has a focused row.
        /// </summary>
        public DeliveryCommandHeaderDtlModel header = null;

        public DeliveryCommandForm()
        {
            InitializeComponent();
        }

        private void DeliveryCommandForm_Load(object sender, EventArgs e)
        {
            try
            {
                // 时间范围同自动配送(DELIVERYHOUR)，未取得时不限
                string startTime = null;
                // Both bounds stay null when no hour setting exists, and the query is then made
                // without a time window.
                string endTime = null;
                if (DeliveryHour.hour.HasValue)
                {
                    // Example: an hour setting of 24 gives a window from 24 hours before now up to
                    // now, with both ends formatted as "yyyy-MM-dd HH:mm:ss".
                    startTime = DateTime.Now.AddHours(-Convert.ToInt32(DeliveryHour.hour)).ToString("yyyy-MM-dd HH:mm:ss");
                    endTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                ReturnBaseModel rbm = DbBLL.DeliveryCommandData(UserLoginModel.PRODUCT_STORE_ID, startTime, endTime, ref list);
                // Any flag other than "S" shows the returned message and leaves the grid without
                // data.
                if (!rbm.flag.Equals("S"))
                {
                    MessageUtil.ShowMessageBox(rbm.msg, "提示信息");
                    return;
                }
                if (list != null && list.Count > 0)
                {
                    this.gcData.DataSource = list;
                }
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息");
            }
        }

        private void gvData_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (gvData.RowCount > 0)
            {
                // The cast assumes the bound rows are DeliveryCommandHeaderDtlModel, which holds
                // because only list is ever bound.
                this.header = (DeliveryCommandHeaderDtlModel)this.gvData.GetFocusedRow();
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Blocks confirmation while no row has been focused, which is always the case when the
            // load returned no rows.
            if (header == null)
            {
                MessageUtil.ShowMessageBox("请选择要货单.", "信息提示", MsgBoxType.Error);
                return;
            }
            // Setting DialogResult on a modal form closes it and hands OK back to ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // btnReturn is given DialogResult.Cancel in InitializeComponent, so the caller sees
            // Cancel and ignores header.
            this.Close();
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_doc_id;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_store_name;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_posting_date;

        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.gcData = new DevExpress.XtraGrid.GridControl();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_doc_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_store_name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_posting_date = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel2.SuspendLayout();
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
            this.label1.Size = new System.Drawing.Size(147, 21);
            this.label1.Text = "要 货 单 选 择";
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
            // gcData
            // 
            this.gcData.Location = new System.Drawing.Point(0, 46);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(659, 330);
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
            this.gridColumn_doc_id,
            this.gridColumn_store_name,
            this.gridColumn_posting_date});
            this.gvData.GridControl = this.gcData;
            this.gvData.Name = "gvData";
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 30;
            this.gvData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvData_FocusedRowChanged);
            // 
            // gridColumn_doc_id
            // 
            this.gridColumn_doc_id.Caption = "要货单号";
            this.gridColumn_doc_id.FieldName = "DOC_ID";
            this.gridColumn_doc_id.Name = "gridColumn_doc_id";
            this.gridColumn_doc_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_doc_id.Visible = true;
            this.gridColumn_doc_id.VisibleIndex = 0;
            this.gridColumn_doc_id.Width = 200;
            // 
            // gridColumn_store_name
            // 
            this.gridColumn_store_name.Caption = "配送门店";
            this.gridColumn_store_name.FieldName = "STORE_NAME_TO";
            this.gridColumn_store_name.Name = "gridColumn_store_name";
            this.gridColumn_store_name.OptionsColumn.AllowEdit = false;
            this.gridColumn_store_name.Visible = true;
            this.gridColumn_store_name.VisibleIndex = 1;
            this.gridColumn_store_name.Width = 240;
            // 
            // gridColumn_posting_date
            // 
            this.gridColumn_posting_date.Caption = "业务日期";
            this.gridColumn_posting_date.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.gridColumn_posting_date.FieldName = "POSTING_DATE";
            this.gridColumn_posting_date.Name = "gridColumn_posting_date";
            this.gridColumn_posting_date.OptionsColumn.AllowEdit = false;
            this.gridColumn_posting_date.Visible = true;
            this.gridColumn_posting_date.VisibleIndex = 2;
            this.gridColumn_posting_date.Width = 180;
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
            // DeliveryCommandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(659, 452);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.gcData);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DeliveryCommandForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DeliveryCommandForm";
            this.Load += new System.EventHandler(this.DeliveryCommandForm_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
