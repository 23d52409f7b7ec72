namespace ManualDistribute
{
    partial class StoreList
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
            this.gcData = new DevExpress.XtraGrid.GridControl();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn_product_store_id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn_store_name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtStoreId = new DevExpress.XtraEditors.TextEdit();
            this.lblStoreName = new System.Windows.Forms.Label();
            this.lblDMode = new System.Windows.Forms.Label();
            this.cbDMode = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_0 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_00 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton15 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_1 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_2 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btn_4 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_5 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_6 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btn_7 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_8 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_9 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreId.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Controls.Add(this.gcData);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btn_0);
            this.panel1.Controls.Add(this.btn_00);
            this.panel1.Controls.Add(this.simpleButton15);
            this.panel1.Controls.Add(this.btn_1);
            this.panel1.Controls.Add(this.btn_2);
            this.panel1.Controls.Add(this.btn_3);
            this.panel1.Controls.Add(this.btnConfirm);
            this.panel1.Controls.Add(this.btn_4);
            this.panel1.Controls.Add(this.btn_5);
            this.panel1.Controls.Add(this.btn_6);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Controls.Add(this.btn_7);
            this.panel1.Controls.Add(this.btn_8);
            this.panel1.Controls.Add(this.btn_9);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(659, 452);
            this.panel1.TabIndex = 1;
            // 
            // gcData
            // 
            this.gcData.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcData.Location = new System.Drawing.Point(381, 46);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(275, 401);
            this.gcData.TabIndex = 207;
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
            this.gridColumn_product_store_id,
            this.gridColumn_store_name});
            this.gvData.GridControl = this.gcData;
            this.gvData.Name = "gvData";
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 30;
            this.gvData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvData_FocusedRowChanged);
            // 
            // gridColumn_product_store_id
            // 
            this.gridColumn_product_store_id.Caption = "门店编号";
            this.gridColumn_product_store_id.FieldName = "PRODUCT_STORE_ID";
            this.gridColumn_product_store_id.Name = "gridColumn_product_store_id";
            this.gridColumn_product_store_id.OptionsColumn.AllowEdit = false;
            this.gridColumn_product_store_id.Visible = true;
            this.gridColumn_product_store_id.VisibleIndex = 0;
            this.gridColumn_product_store_id.Width = 84;
            // 
            // gridColumn_store_name
            // 
            this.gridColumn_store_name.Caption = "门店名称";
            this.gridColumn_store_name.FieldName = "STORE_NAME";
            this.gridColumn_store_name.Name = "gridColumn_store_name";
            this.gridColumn_store_name.OptionsColumn.AllowEdit = false;
            this.gridColumn_store_name.Visible = true;
            this.gridColumn_store_name.VisibleIndex = 1;
            this.gridColumn_store_name.Width = 173;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.txtStoreId);
            this.panel3.Controls.Add(this.lblStoreName);
            this.panel3.Controls.Add(this.lblDMode);
            this.panel3.Controls.Add(this.cbDMode);
            this.panel3.Location = new System.Drawing.Point(-1, 46);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(376, 78);
            this.panel3.TabIndex = 206;
            // 
            // txtStoreId
            // 
            this.txtStoreId.Location = new System.Drawing.Point(4, 3);
            this.txtStoreId.Name = "txtStoreId";
            this.txtStoreId.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
            this.txtStoreId.Properties.Appearance.Options.UseFont = true;
            this.txtStoreId.Properties.AutoHeight = false;
            this.txtStoreId.Properties.LookAndFeel.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.False;
            this.txtStoreId.Properties.MaxLength = 10;
            this.txtStoreId.Size = new System.Drawing.Size(120, 32);
            this.txtStoreId.TabIndex = 2;
            this.txtStoreId.EditValueChanged += new System.EventHandler(this.txtStoreId_EditValueChanged);
            // 
            // lblStoreName
            // 
            this.lblStoreName.AutoSize = true;
            this.lblStoreName.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStoreName.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblStoreName.Location = new System.Drawing.Point(130, 8);
            this.lblStoreName.Name = "lblStoreName";
            this.lblStoreName.Size = new System.Drawing.Size(0, 21);
            this.lblStoreName.TabIndex = 1;
            // 
            // lblDMode
            // 
            this.lblDMode.AutoSize = true;
            this.lblDMode.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDMode.Location = new System.Drawing.Point(4, 44);
            this.lblDMode.Name = "lblDMode";
            this.lblDMode.Size = new System.Drawing.Size(96, 19);
            this.lblDMode.TabIndex = 3;
            this.lblDMode.Text = "配送模式:";
            // 
            // cbDMode
            // 
            this.cbDMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDMode.Font = new System.Drawing.Font("宋体", 14.25F);
            this.cbDMode.Location = new System.Drawing.Point(110, 40);
            this.cbDMode.Name = "cbDMode";
            this.cbDMode.Size = new System.Drawing.Size(180, 27);
            this.cbDMode.TabIndex = 4;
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
            // btnReturn
            // 
            this.btnReturn.AllowFocus = false;
            this.btnReturn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnReturn.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnReturn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnReturn.Location = new System.Drawing.Point(517, 4);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(118, 36);
            this.btnReturn.TabIndex = 130;
            this.btnReturn.Text = "退出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(4, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "门 店 选 择";
            // 
            // btn_0
            // 
            this.btn_0.AllowFocus = false;
            this.btn_0.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_0.Appearance.Options.UseFont = true;
            this.btn_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_0.Location = new System.Drawing.Point(3, 367);
            this.btn_0.Name = "btn_0";
            this.btn_0.Size = new System.Drawing.Size(93, 80);
            this.btn_0.TabIndex = 204;
            this.btn_0.Text = "0";
            this.btn_0.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_00
            // 
            this.btn_00.AllowFocus = false;
            this.btn_00.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_00.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_00.Appearance.Options.UseFont = true;
            this.btn_00.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_00.Location = new System.Drawing.Point(96, 367);
            this.btn_00.Name = "btn_00";
            this.btn_00.Size = new System.Drawing.Size(93, 80);
            this.btn_00.TabIndex = 203;
            this.btn_00.Text = "00";
            this.btn_00.Click += new System.EventHandler(this.number_Click);
            // 
            // simpleButton15
            // 
            this.simpleButton15.AllowFocus = false;
            this.simpleButton15.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.simpleButton15.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.simpleButton15.Appearance.Options.UseFont = true;
            this.simpleButton15.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.simpleButton15.Location = new System.Drawing.Point(189, 367);
            this.simpleButton15.Name = "simpleButton15";
            this.simpleButton15.Size = new System.Drawing.Size(93, 80);
            this.simpleButton15.TabIndex = 202;
            this.simpleButton15.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_1
            // 
            this.btn_1.AllowFocus = false;
            this.btn_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_1.Appearance.Options.UseFont = true;
            this.btn_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_1.Location = new System.Drawing.Point(3, 287);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new System.Drawing.Size(93, 80);
            this.btn_1.TabIndex = 201;
            this.btn_1.Text = "1";
            this.btn_1.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_2
            // 
            this.btn_2.AllowFocus = false;
            this.btn_2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_2.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_2.Appearance.Options.UseFont = true;
            this.btn_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_2.Location = new System.Drawing.Point(96, 287);
            this.btn_2.Name = "btn_2";
            this.btn_2.Size = new System.Drawing.Size(93, 80);
            this.btn_2.TabIndex = 200;
            this.btn_2.Text = "2";
            this.btn_2.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_3
            // 
            this.btn_3.AllowFocus = false;
            this.btn_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_3.Appearance.Options.UseFont = true;
            this.btn_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_3.Location = new System.Drawing.Point(189, 287);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new System.Drawing.Size(93, 80);
            this.btn_3.TabIndex = 199;
            this.btn_3.Text = "3";
            this.btn_3.Click += new System.EventHandler(this.number_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.AllowFocus = false;
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConfirm.Appearance.Options.UseFont = true;
            this.btnConfirm.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnConfirm.Location = new System.Drawing.Point(282, 287);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(93, 160);
            this.btnConfirm.TabIndex = 198;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btn_4
            // 
            this.btn_4.AllowFocus = false;
            this.btn_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_4.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_4.Appearance.Options.UseFont = true;
            this.btn_4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_4.Location = new System.Drawing.Point(3, 207);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new System.Drawing.Size(93, 80);
            this.btn_4.TabIndex = 197;
            this.btn_4.Text = "4";
            this.btn_4.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_5
            // 
            this.btn_5.AllowFocus = false;
            this.btn_5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_5.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_5.Appearance.Options.UseFont = true;
            this.btn_5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_5.Location = new System.Drawing.Point(96, 207);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new System.Drawing.Size(93, 80);
            this.btn_5.TabIndex = 196;
            this.btn_5.Text = "5";
            this.btn_5.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_6
            // 
            this.btn_6.AllowFocus = false;
            this.btn_6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_6.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_6.Appearance.Options.UseFont = true;
            this.btn_6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_6.Location = new System.Drawing.Point(189, 207);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new System.Drawing.Size(93, 80);
            this.btn_6.TabIndex = 195;
            this.btn_6.Text = "6";
            this.btn_6.Click += new System.EventHandler(this.number_Click);
            // 
            // btnBack
            // 
            this.btnBack.AllowFocus = false;
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBack.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnBack.Location = new System.Drawing.Point(282, 207);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(93, 80);
            this.btnBack.TabIndex = 194;
            this.btnBack.Text = "退格";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btn_7
            // 
            this.btn_7.AllowFocus = false;
            this.btn_7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_7.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_7.Appearance.Options.UseFont = true;
            this.btn_7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_7.Location = new System.Drawing.Point(3, 127);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new System.Drawing.Size(93, 80);
            this.btn_7.TabIndex = 193;
            this.btn_7.Text = "7";
            this.btn_7.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_8
            // 
            this.btn_8.AllowFocus = false;
            this.btn_8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_8.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_8.Appearance.Options.UseFont = true;
            this.btn_8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_8.Location = new System.Drawing.Point(96, 127);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new System.Drawing.Size(93, 80);
            this.btn_8.TabIndex = 192;
            this.btn_8.Text = "8";
            this.btn_8.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_9
            // 
            this.btn_9.AllowFocus = false;
            this.btn_9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_9.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_9.Appearance.Options.UseFont = true;
            this.btn_9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_9.Location = new System.Drawing.Point(189, 127);
            this.btn_9.Name = "btn_9";
            this.btn_9.Size = new System.Drawing.Size(93, 80);
            this.btn_9.TabIndex = 191;
            this.btn_9.Text = "9";
            this.btn_9.Click += new System.EventHandler(this.number_Click);
            // 
            // btnClear
            // 
            this.btnClear.AllowFocus = false;
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClear.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.Appearance.Options.UseFont = true;
            this.btnClear.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnClear.Location = new System.Drawing.Point(282, 127);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(93, 80);
            this.btnClear.TabIndex = 190;
            this.btnClear.Text = "清空";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // StoreList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 452);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "StoreList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StoreList";
            this.Load += new System.EventHandler(this.StoreList_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreId.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.GridControl gcData;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_product_store_id;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn_store_name;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.TextEdit txtStoreId;
        private System.Windows.Forms.Label lblStoreName;
        private System.Windows.Forms.Label lblDMode;
        private System.Windows.Forms.ComboBox cbDMode;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btn_0;
        private DevExpress.XtraEditors.SimpleButton btn_00;
        private DevExpress.XtraEditors.SimpleButton simpleButton15;
        private DevExpress.XtraEditors.SimpleButton btn_1;
        private DevExpress.XtraEditors.SimpleButton btn_2;
        private DevExpress.XtraEditors.SimpleButton btn_3;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btn_4;
        private DevExpress.XtraEditors.SimpleButton btn_5;
        private DevExpress.XtraEditors.SimpleButton btn_6;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btn_7;
        private DevExpress.XtraEditors.SimpleButton btn_8;
        private DevExpress.XtraEditors.SimpleButton btn_9;
        private DevExpress.XtraEditors.SimpleButton btnClear;
    }
}
