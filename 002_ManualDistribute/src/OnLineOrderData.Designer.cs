namespace ManualDistribute
{
    partial class OnLineOrderData
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.gcData = new DevExpress.XtraGrid.GridControl();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_doc_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_store_name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_posting_date = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_ps_mode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.gcData);
            this.panel1.Controls.Add(this.btnConfirm);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(659, 452);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel2.Controls.Add(this.btnReturn);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(0, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(659, 45);
            this.panel2.TabIndex = 205;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(4, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "要 货 单 选 择";
            // 
            // btnReturn
            // 
            this.btnReturn.AllowFocus = false;
            this.btnReturn.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnReturn.Location = new System.Drawing.Point(517, 4);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(118, 36);
            this.btnReturn.TabIndex = 130;
            this.btnReturn.Text = "退出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // gcData
            // 
            this.gcData.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcData.Location = new System.Drawing.Point(3, 50);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(653, 320);
            this.gcData.TabIndex = 207;
            this.gcData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            // 
            // gvData
            // 
            this.gvData.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.gvData.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvData.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 10F);
            this.gvData.Appearance.Row.Options.UseFont = true;
            this.gvData.ColumnPanelRowHeight = 35;
            this.gvData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn_doc_id,
            this.gridColumn_store_name,
            this.gridColumn_posting_date,
            this.gridColumn_ps_mode});
            this.gvData.GridControl = this.gcData;
            this.gvData.Name = "gvData";
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 30;
            // 
            // gridColumn_doc_id
            // 
            this.gridColumn_doc_id.Caption = "要货单号";
            this.gridColumn_doc_id.FieldName = "DOC_ID";
            this.gridColumn_doc_id.Name = "gridColumn_doc_id";
            this.gridColumn_doc_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_doc_id.Visible = true;
            this.gridColumn_doc_id.VisibleIndex = 0;
            this.gridColumn_doc_id.Width = 170;
            // 
            // gridColumn_store_name
            // 
            this.gridColumn_store_name.Caption = "门店";
            this.gridColumn_store_name.FieldName = "STORE_NAME";
            this.gridColumn_store_name.Name = "gridColumn_store_name";
            this.gridColumn_store_name.OptionsColumn.AllowEdit = false;
            this.gridColumn_store_name.Visible = true;
            this.gridColumn_store_name.VisibleIndex = 1;
            this.gridColumn_store_name.Width = 230;
            // 
            // gridColumn_posting_date
            // 
            this.gridColumn_posting_date.Caption = "业务日期";
            this.gridColumn_posting_date.FieldName = "POSTING_DATE";
            this.gridColumn_posting_date.Name = "gridColumn_posting_date";
            this.gridColumn_posting_date.OptionsColumn.AllowEdit = false;
            this.gridColumn_posting_date.Visible = true;
            this.gridColumn_posting_date.VisibleIndex = 2;
            this.gridColumn_posting_date.Width = 120;
            // 
            // gridColumn_ps_mode
            // 
            this.gridColumn_ps_mode.Caption = "配送模式";
            this.gridColumn_ps_mode.FieldName = "PS_MODE";
            this.gridColumn_ps_mode.Name = "gridColumn_ps_mode";
            this.gridColumn_ps_mode.OptionsColumn.AllowEdit = false;
            this.gridColumn_ps_mode.Visible = true;
            this.gridColumn_ps_mode.VisibleIndex = 3;
            this.gridColumn_ps_mode.Width = 110;
            // 
            // btnConfirm
            // 
            this.btnConfirm.AllowFocus = false;
            this.btnConfirm.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnConfirm.Appearance.Options.UseFont = true;
            this.btnConfirm.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnConfirm.Location = new System.Drawing.Point(517, 380);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(118, 60);
            this.btnConfirm.TabIndex = 208;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // OnLineOrderData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 452);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OnLineOrderData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OnLineOrderData";
            this.Load += new System.EventHandler(this.OnLineOrderData_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_doc_id;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_store_name;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_posting_date;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_ps_mode;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
    }
}
