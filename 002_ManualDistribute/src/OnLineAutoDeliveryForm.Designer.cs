using DevExpress.XtraEditors;
using PosCommons.UI;

namespace ManualDistribute
{
    partial class OnLineAutoDeliveryForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new System.Windows.Forms.Panel();
            deleteType = new System.Windows.Forms.Panel();
            Revoke = new SoundButton();
            NotSingleReturn = new SoundButton();
            SingleReturn = new SoundButton();
            label7 = new System.Windows.Forms.Label();
            simpleButton1 = new SimpleButton();
            btn_UpdateDelivery = new SimpleButton();
            lblBoxDeviationMessage = new System.Windows.Forms.Label();
            btnDeliveryPDown = new SimpleButton();
            btnDeliveryPUP = new SimpleButton();
            btnAddProduct = new SimpleButton();
            gcDataPlan = new DevExpress.XtraGrid.GridControl();
            gvDataPlan = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            lblDeliveryMessage = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            btnStartDelivery = new SimpleButton();
            cbCarryBox = new System.Windows.Forms.CheckBox();
            gcData = new DevExpress.XtraGrid.GridControl();
            gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            btnOrderInvalid = new SimpleButton();
            btnWeight = new SimpleButton();
            btnTare = new SimpleButton();
            btnFixedTare = new SimpleButton();
            btnPrint = new SimpleButton();
            btnChoiceProductDelete = new SimpleButton();
            btnDeleteAllProduct = new SimpleButton();
            btnClearTare = new SimpleButton();
            btnComplete = new SimpleButton();
            btnPlanPDown = new SimpleButton();
            btnPlanPUp = new SimpleButton();
            panel5 = new System.Windows.Forms.Panel();
            panelProduct = new System.Windows.Forms.Panel();
            txtDeliveryQuantity = new DevExpress.XtraEditors.TextEdit();
            clblZero = new CircleLabel();
            clblTara = new CircleLabel();
            clblStable = new CircleLabel();
            lblTare = new System.Windows.Forms.Label();
            lblZero = new System.Windows.Forms.Label();
            lblStable = new System.Windows.Forms.Label();
            txtQuantity = new DevExpress.XtraEditors.TextEdit();
            btnWeightShortage = new SimpleButton();
            btnWeightCancel = new SimpleButton();
            lblAmount = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            lblPrice = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            lblProductWeight = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            lblProductName = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            lblChangeBoxMessage = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            lab_psmode = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            postingDate = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            lblStoreName = new System.Windows.Forms.Label();
            lblFacilityName = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            btn_0 = new SimpleButton();
            btn_00 = new SimpleButton();
            btn_point = new SimpleButton();
            btn_1 = new SimpleButton();
            btn2 = new SimpleButton();
            btn_3 = new SimpleButton();
            btnConfirm = new SimpleButton();
            btn_4 = new SimpleButton();
            btn_5 = new SimpleButton();
            btn_6 = new SimpleButton();
            btnBack = new SimpleButton();
            btn_7 = new SimpleButton();
            btn_8 = new SimpleButton();
            btn_9 = new SimpleButton();
            btnClear = new SimpleButton();
            panel2 = new System.Windows.Forms.Panel();
            lblPlanName = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            btnReturn = new SimpleButton();
            lblTaraW = new System.Windows.Forms.Label();
            lblCurrentWeight = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.deleteType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDataPlan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.panel5.SuspendLayout();
            this.panelProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeliveryQuantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).BeginInit();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            panel1.Controls.Add(this.deleteType);
            panel1.Controls.Add(simpleButton1);
            panel1.Controls.Add(btn_UpdateDelivery);
            panel1.Controls.Add(lblBoxDeviationMessage);
            panel1.Controls.Add(btnDeliveryPDown);
            panel1.Controls.Add(btnDeliveryPUP);
            panel1.Controls.Add(btnAddProduct);
            panel1.Controls.Add(gcDataPlan);
            panel1.Controls.Add(lblDeliveryMessage);
            panel1.Controls.Add(lblMessage);
            panel1.Controls.Add(btnStartDelivery);
            panel1.Controls.Add(cbCarryBox);
            panel1.Controls.Add(gcData);
            panel1.Controls.Add(btnOrderInvalid);
            panel1.Controls.Add(btnWeight);
            panel1.Controls.Add(btnTare);
            panel1.Controls.Add(btnFixedTare);
            panel1.Controls.Add(btnPrint);
            panel1.Controls.Add(btnChoiceProductDelete);
            panel1.Controls.Add(btnDeleteAllProduct);
            panel1.Controls.Add(btnClearTare);
            panel1.Controls.Add(btnComplete);
            panel1.Controls.Add(btnPlanPDown);
            panel1.Controls.Add(btnPlanPUp);
            panel1.Controls.Add(panel5);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(btn_0);
            panel1.Controls.Add(btn_00);
            panel1.Controls.Add(btn_point);
            panel1.Controls.Add(btn_1);
            panel1.Controls.Add(btn2);
            panel1.Controls.Add(btn_3);
            panel1.Controls.Add(btnConfirm);
            panel1.Controls.Add(btn_4);
            panel1.Controls.Add(btn_5);
            panel1.Controls.Add(btn_6);
            panel1.Controls.Add(btnBack);
            panel1.Controls.Add(btn_7);
            panel1.Controls.Add(btn_8);
            panel1.Controls.Add(btn_9);
            panel1.Controls.Add(btnClear);
            panel1.Controls.Add(panel2);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1024, 712);
            panel1.TabIndex = 2;
            // 
            // deleteType
            // 
            this.deleteType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(250)))), ((int)(((byte)(253)))));
            this.deleteType.Controls.Add(this.Revoke);
            this.deleteType.Controls.Add(this.NotSingleReturn);
            this.deleteType.Controls.Add(this.SingleReturn);
            this.deleteType.Controls.Add(this.label7);
            this.deleteType.Location = new System.Drawing.Point(299, 218);
            this.deleteType.Name = "deleteType";
            this.deleteType.Size = new System.Drawing.Size(454, 241);
            this.deleteType.TabIndex = 359;
            // 
            // Revoke
            // 
            this.Revoke.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(121)))), ((int)(((byte)(201)))));
            this.Revoke.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Revoke.Appearance.ForeColor = System.Drawing.Color.White;
            this.Revoke.Appearance.Options.UseBackColor = true;
            this.Revoke.Appearance.Options.UseFont = true;
            this.Revoke.Appearance.Options.UseForeColor = true;
            this.Revoke.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.Revoke.Location = new System.Drawing.Point(315, 82);
            this.Revoke.Margin = new System.Windows.Forms.Padding(0);
            this.Revoke.Name = "Revoke";
            this.Revoke.Size = new System.Drawing.Size(107, 107);
            this.Revoke.TabIndex = 9;
            this.Revoke.TabStop = false;
            this.Revoke.Text = "返回";
            this.Revoke.Click += new System.EventHandler(this.Revoke_Click);
            // 
            // NotSingleReturn
            // 
            this.NotSingleReturn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(121)))), ((int)(((byte)(201)))));
            this.NotSingleReturn.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NotSingleReturn.Appearance.ForeColor = System.Drawing.Color.White;
            this.NotSingleReturn.Appearance.Options.UseBackColor = true;
            this.NotSingleReturn.Appearance.Options.UseFont = true;
            this.NotSingleReturn.Appearance.Options.UseForeColor = true;
            this.NotSingleReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.NotSingleReturn.Location = new System.Drawing.Point(173, 82);
            this.NotSingleReturn.Margin = new System.Windows.Forms.Padding(0);
            this.NotSingleReturn.Name = "NotSingleReturn";
            this.NotSingleReturn.Size = new System.Drawing.Size(107, 107);
            this.NotSingleReturn.TabIndex = 8;
            this.NotSingleReturn.TabStop = false;
            this.NotSingleReturn.Text = "删除全部数据\r\n重新开始配送";
            this.NotSingleReturn.Click += new System.EventHandler(this.NotSingleReturn_Click);
            // 
            // SingleReturn
            // 
            this.SingleReturn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(121)))), ((int)(((byte)(201)))));
            this.SingleReturn.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SingleReturn.Appearance.ForeColor = System.Drawing.Color.White;
            this.SingleReturn.Appearance.Options.UseBackColor = true;
            this.SingleReturn.Appearance.Options.UseFont = true;
            this.SingleReturn.Appearance.Options.UseForeColor = true;
            this.SingleReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.SingleReturn.Location = new System.Drawing.Point(29, 82);
            this.SingleReturn.Margin = new System.Windows.Forms.Padding(0);
            this.SingleReturn.Name = "SingleReturn";
            this.SingleReturn.Size = new System.Drawing.Size(107, 107);
            this.SingleReturn.TabIndex = 7;
            this.SingleReturn.TabStop = false;
            this.SingleReturn.Text = "删除最近\r\n一次整筐\r\n称重数据";
            this.SingleReturn.Click += new System.EventHandler(this.SingleReturn_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("微软雅黑", 18F);
            this.label7.Location = new System.Drawing.Point(9, 24);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(227, 33);
            this.label7.TabIndex = 6;
            this.label7.Text = "请选择删除类型：";
            // 
            // simpleButton1
            // 
            this.simpleButton1.AllowFocus = false;
            this.simpleButton1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.simpleButton1.Location = new System.Drawing.Point(866, 218);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(156, 55);
            this.simpleButton1.TabIndex = 432;
            this.simpleButton1.Text = "打印店名";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btn_UpdateDelivery
            // 
            this.btn_UpdateDelivery.AllowFocus = false;
            this.btn_UpdateDelivery.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_UpdateDelivery.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btn_UpdateDelivery.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btn_UpdateDelivery.Appearance.Options.UseFont = true;
            this.btn_UpdateDelivery.Appearance.Options.UseForeColor = true;
            this.btn_UpdateDelivery.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_UpdateDelivery.Location = new System.Drawing.Point(866, 54);
            this.btn_UpdateDelivery.Name = "btn_UpdateDelivery";
            this.btn_UpdateDelivery.Size = new System.Drawing.Size(156, 55);
            this.btn_UpdateDelivery.TabIndex = 431;
            this.btn_UpdateDelivery.Text = "清零";
            this.btn_UpdateDelivery.Click += new System.EventHandler(this.btn_UpdateDelivery_Click);
            // 
            // lblBoxDeviationMessage
            // 
            this.lblBoxDeviationMessage.Font = new System.Drawing.Font("宋体", 10F);
            this.lblBoxDeviationMessage.ForeColor = System.Drawing.Color.Red;
            this.lblBoxDeviationMessage.Location = new System.Drawing.Point(524, 649);
            this.lblBoxDeviationMessage.Name = "lblBoxDeviationMessage";
            this.lblBoxDeviationMessage.Size = new System.Drawing.Size(179, 54);
            this.lblBoxDeviationMessage.TabIndex = 430;
            // 
            // btnDeliveryPDown
            // 
            this.btnDeliveryPDown.AllowFocus = false;
            this.btnDeliveryPDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDeliveryPDown.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDeliveryPDown.Appearance.Options.UseFont = true;
            this.btnDeliveryPDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnDeliveryPDown.Location = new System.Drawing.Point(433, 649);
            this.btnDeliveryPDown.Name = "btnDeliveryPDown";
            this.btnDeliveryPDown.Size = new System.Drawing.Size(85, 55);
            this.btnDeliveryPDown.TabIndex = 428;
            this.btnDeliveryPDown.Text = "下翻";
            this.btnDeliveryPDown.Click += new System.EventHandler(this.btnDeliveryPDown_Click);
            // 
            // btnDeliveryPUP
            // 
            this.btnDeliveryPUP.AllowFocus = false;
            this.btnDeliveryPUP.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDeliveryPUP.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDeliveryPUP.Appearance.Options.UseFont = true;
            this.btnDeliveryPUP.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnDeliveryPUP.Location = new System.Drawing.Point(342, 649);
            this.btnDeliveryPUP.Name = "btnDeliveryPUP";
            this.btnDeliveryPUP.Size = new System.Drawing.Size(85, 55);
            this.btnDeliveryPUP.TabIndex = 427;
            this.btnDeliveryPUP.Text = "上翻";
            this.btnDeliveryPUP.Click += new System.EventHandler(this.btnDeliveryPUP_Click);
            // 
            // btnAddProduct
            // 
            this.btnAddProduct.AllowFocus = false;
            this.btnAddProduct.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAddProduct.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAddProduct.Appearance.Options.UseFont = true;
            this.btnAddProduct.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnAddProduct.Location = new System.Drawing.Point(228, 644);
            this.btnAddProduct.Name = "btnAddProduct";
            this.btnAddProduct.Size = new System.Drawing.Size(100, 65);
            this.btnAddProduct.TabIndex = 426;
            this.btnAddProduct.Text = "预置键";
            this.btnAddProduct.Click += new System.EventHandler(this.btnAddProduct_Click);
            // 
            // gcDataPlan
            // 
            this.gcDataPlan.Location = new System.Drawing.Point(0, 112);
            this.gcDataPlan.MainView = this.gvDataPlan;
            this.gcDataPlan.Name = "gcDataPlan";
            this.gcDataPlan.Size = new System.Drawing.Size(340, 531);
            this.gcDataPlan.TabIndex = 425;
            this.gcDataPlan.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDataPlan});
            // 
            // gvDataPlan
            // 
            this.gvDataPlan.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gvDataPlan.Appearance.FocusedRow.Font = new System.Drawing.Font("宋体", 11f, System.Drawing.FontStyle.Bold);
            this.gvDataPlan.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvDataPlan.Appearance.FocusedRow.Options.UseFont = true;
            this.gvDataPlan.Appearance.FooterPanel.Options.UseTextOptions = true;
            this.gvDataPlan.Appearance.FooterPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gvDataPlan.Appearance.HeaderPanel.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.gvDataPlan.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.gvDataPlan.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvDataPlan.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvDataPlan.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gvDataPlan.Appearance.HideSelectionRow.Font = new System.Drawing.Font("宋体", 11f, System.Drawing.FontStyle.Bold);
            this.gvDataPlan.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvDataPlan.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gvDataPlan.Appearance.Row.Font = new System.Drawing.Font("宋体", 11f);
            this.gvDataPlan.Appearance.Row.Options.UseFont = true;
            this.gvDataPlan.ColumnPanelRowHeight = 30;
            this.gvDataPlan.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn6});
            this.gvDataPlan.GridControl = this.gcDataPlan;
            this.gvDataPlan.Name = "gvDataPlan";
            this.gvDataPlan.OptionsCustomization.AllowColumnMoving = false;
            this.gvDataPlan.OptionsCustomization.AllowSort = false;
            this.gvDataPlan.OptionsMenu.EnableColumnMenu = false;
            this.gvDataPlan.OptionsMenu.EnableFooterMenu = false;
            this.gvDataPlan.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvDataPlan.OptionsView.ShowGroupPanel = false;
            this.gvDataPlan.RowHeight = 28;
            this.gvDataPlan.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDataPlan_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "商品名称";
            this.gridColumn1.FieldName = "PRODUCT_NAME";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 213;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "要货数量";
            this.gridColumn6.DisplayFormat.FormatString = "F3";
            this.gridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn6.FieldName = "DELIVERY_PRODUCT_QUANTITY";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 1;
            this.gridColumn6.Width = 109;
            // 
            // lblDeliveryMessage
            // 
            this.lblDeliveryMessage.Font = new System.Drawing.Font("宋体", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Inch, ((byte)(134)));
            this.lblDeliveryMessage.Location = new System.Drawing.Point(211, 299);
            this.lblDeliveryMessage.Name = "lblDeliveryMessage";
            this.lblDeliveryMessage.Size = new System.Drawing.Size(127, 46);
            this.lblDeliveryMessage.TabIndex = 424;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMessage.ForeColor = System.Drawing.Color.Salmon;
            this.lblMessage.Location = new System.Drawing.Point(730, 352);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 16);
            this.lblMessage.TabIndex = 359;
            // 
            // btnStartDelivery
            // 
            this.btnStartDelivery.AllowFocus = false;
            this.btnStartDelivery.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnStartDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnStartDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnStartDelivery.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnStartDelivery.Appearance.Options.UseBackColor = true;
            this.btnStartDelivery.Appearance.Options.UseBorderColor = true;
            this.btnStartDelivery.Appearance.Options.UseFont = true;
            this.btnStartDelivery.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnStartDelivery.Location = new System.Drawing.Point(710, 273);
            this.btnStartDelivery.Name = "btnStartDelivery";
            this.btnStartDelivery.Size = new System.Drawing.Size(156, 55);
            this.btnStartDelivery.TabIndex = 347;
            this.btnStartDelivery.Text = "开始自动配送";
            this.btnStartDelivery.Click += new System.EventHandler(this.btnStartDelivery_Click);
            // 
            // cbCarryBox
            // 
            this.cbCarryBox.AutoSize = true;
            this.cbCarryBox.Checked = true;
            this.cbCarryBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCarryBox.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            this.cbCarryBox.Location = new System.Drawing.Point(883, 344);
            this.cbCarryBox.Name = "cbCarryBox";
            this.cbCarryBox.Size = new System.Drawing.Size(129, 28);
            this.cbCarryBox.TabIndex = 345;
            this.cbCarryBox.Text = "带框配送";
            this.cbCarryBox.UseVisualStyleBackColor = true;
            this.cbCarryBox.Visible = false;
            // 
            // gcData
            // 
            this.gcData.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcData.Location = new System.Drawing.Point(342, 352);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(366, 291);
            this.gcData.TabIndex = 345;
            this.gcData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            // 
            // gvData
            // 
            this.gvData.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 10F);
            this.gvData.Appearance.FocusedRow.Options.UseFont = true;
            this.gvData.Appearance.FooterPanel.Options.UseTextOptions = true;
            this.gvData.Appearance.FooterPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gvData.Appearance.HeaderPanel.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.gvData.Appearance.HeaderPanel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.gvData.Appearance.HeaderPanel.Options.UseFont = true;
            this.gvData.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvData.Appearance.Row.Font = new System.Drawing.Font("宋体", 10F);
            this.gvData.Appearance.Row.Options.UseFont = true;
            this.gvData.ColumnPanelRowHeight = 30;
            this.gvData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn7,
            this.gridColumn4,
            this.gridColumn5});
            this.gvData.GridControl = this.gcData;
            this.gvData.Name = "gvData";
            this.gvData.OptionsCustomization.AllowColumnMoving = false;
            this.gvData.OptionsCustomization.AllowSort = false;
            this.gvData.OptionsMenu.EnableColumnMenu = false;
            this.gvData.OptionsMenu.EnableFooterMenu = false;
            this.gvData.OptionsView.ShowFooter = true;
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 28;
            this.gvData.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvData_CustomDrawCell);
            this.gvData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvData_FocusedRowChanged);
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "商品名称";
            this.gridColumn2.FieldName = "PRODUCT_NAME";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Max, "BOX_ID", "合计:  {0}筐")});
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 0;
            this.gridColumn2.Width = 145;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn3.Caption = "框号";
            this.gridColumn3.FieldName = "BOX_ID";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            this.gridColumn3.Width = 61;
            // 
            // gridColumn7
            // 
            this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn7.Caption = "袋/只数";
            this.gridColumn7.FieldName = "DELIVERY_QUANTITY";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 2;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "数量";
            this.gridColumn4.DisplayFormat.FormatString = "n3";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn4.FieldName = "QUANTITY";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            this.gridColumn4.Width = 67;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "金额";
            this.gridColumn5.DisplayFormat.FormatString = "n2";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn5.FieldName = "AMOUNT";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "AMOUNT", "{0:n2}")});
            this.gridColumn5.Width = 80;
            // 
            // btnOrderInvalid
            // 
            this.btnOrderInvalid.AllowFocus = false;
            this.btnOrderInvalid.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOrderInvalid.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnOrderInvalid.Appearance.ForeColor = System.Drawing.Color.Red;
            this.btnOrderInvalid.Appearance.Options.UseFont = true;
            this.btnOrderInvalid.Appearance.Options.UseForeColor = true;
            this.btnOrderInvalid.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnOrderInvalid.Location = new System.Drawing.Point(710, 54);
            this.btnOrderInvalid.Name = "btnOrderInvalid";
            this.btnOrderInvalid.Size = new System.Drawing.Size(156, 55);
            this.btnOrderInvalid.TabIndex = 344;
            this.btnOrderInvalid.Text = "作废要货单";
            this.btnOrderInvalid.Click += new System.EventHandler(this.btnOrderInvalid_Click);
            // 
            // btnWeight
            // 
            this.btnWeight.AllowFocus = false;
            this.btnWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWeight.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnWeight.Appearance.Options.UseFont = true;
            this.btnWeight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnWeight.Location = new System.Drawing.Point(710, 218);
            this.btnWeight.Name = "btnWeight";
            this.btnWeight.Size = new System.Drawing.Size(156, 55);
            this.btnWeight.TabIndex = 340;
            this.btnWeight.Text = "整框称重";
            this.btnWeight.Click += new System.EventHandler(this.btnWeight_Click);
            // 
            // btnTare
            // 
            this.btnTare.AllowFocus = false;
            this.btnTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnTare.Appearance.Options.UseFont = true;
            this.btnTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnTare.Location = new System.Drawing.Point(710, 163);
            this.btnTare.Name = "btnTare";
            this.btnTare.Size = new System.Drawing.Size(156, 55);
            this.btnTare.TabIndex = 316;
            this.btnTare.Text = "去皮";
            this.btnTare.Click += new System.EventHandler(this.btnTare_Click);
            // 
            // btnFixedTare
            // 
            this.btnFixedTare.AllowFocus = false;
            this.btnFixedTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFixedTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnFixedTare.Appearance.Options.UseFont = true;
            this.btnFixedTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnFixedTare.Location = new System.Drawing.Point(711, 387);
            this.btnFixedTare.Name = "btnFixedTare";
            this.btnFixedTare.Size = new System.Drawing.Size(156, 55);
            this.btnFixedTare.TabIndex = 315;
            this.btnFixedTare.Text = "固定去皮";
            this.btnFixedTare.Click += new System.EventHandler(this.btnFixedTare_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.AllowFocus = false;
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPrint.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Appearance.Options.UseFont = true;
            this.btnPrint.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnPrint.Location = new System.Drawing.Point(868, 387);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(156, 55);
            this.btnPrint.TabIndex = 313;
            this.btnPrint.Text = "重打上笔";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnChoiceProductDelete
            // 
            this.btnChoiceProductDelete.AllowFocus = false;
            this.btnChoiceProductDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnChoiceProductDelete.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnChoiceProductDelete.Appearance.Options.UseFont = true;
            this.btnChoiceProductDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChoiceProductDelete.Location = new System.Drawing.Point(710, 108);
            this.btnChoiceProductDelete.Name = "btnChoiceProductDelete";
            this.btnChoiceProductDelete.Size = new System.Drawing.Size(156, 55);
            this.btnChoiceProductDelete.TabIndex = 312;
            this.btnChoiceProductDelete.Text = "删除单品";
            this.btnChoiceProductDelete.Click += new System.EventHandler(this.btnChoiceProductDelete_Click);
            // 
            // btnDeleteAllProduct
            // 
            this.btnDeleteAllProduct.AllowFocus = false;
            this.btnDeleteAllProduct.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDeleteAllProduct.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnDeleteAllProduct.Appearance.Options.UseFont = true;
            this.btnDeleteAllProduct.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnDeleteAllProduct.Location = new System.Drawing.Point(866, 108);
            this.btnDeleteAllProduct.Name = "btnDeleteAllProduct";
            this.btnDeleteAllProduct.Size = new System.Drawing.Size(156, 55);
            this.btnDeleteAllProduct.TabIndex = 311;
            this.btnDeleteAllProduct.Text = "删除整框";
            this.btnDeleteAllProduct.Click += new System.EventHandler(this.btnDeleteAllProduct_Click);
            // 
            // btnClearTare
            // 
            this.btnClearTare.AllowFocus = false;
            this.btnClearTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClearTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnClearTare.Appearance.Options.UseFont = true;
            this.btnClearTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnClearTare.Location = new System.Drawing.Point(866, 163);
            this.btnClearTare.Name = "btnClearTare";
            this.btnClearTare.Size = new System.Drawing.Size(156, 55);
            this.btnClearTare.TabIndex = 310;
            this.btnClearTare.Text = "清皮";
            this.btnClearTare.Click += new System.EventHandler(this.btnClearTare_Click);
            // 
            // btnComplete
            // 
            this.btnComplete.AllowFocus = false;
            this.btnComplete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnComplete.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnComplete.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnComplete.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnComplete.Appearance.Options.UseBackColor = true;
            this.btnComplete.Appearance.Options.UseBorderColor = true;
            this.btnComplete.Appearance.Options.UseFont = true;
            this.btnComplete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnComplete.Location = new System.Drawing.Point(866, 273);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new System.Drawing.Size(156, 55);
            this.btnComplete.TabIndex = 309;
            this.btnComplete.Text = "单店完成";
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // btnPlanPDown
            // 
            this.btnPlanPDown.AllowFocus = false;
            this.btnPlanPDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPlanPDown.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlanPDown.Appearance.Options.UseFont = true;
            this.btnPlanPDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnPlanPDown.Location = new System.Drawing.Point(122, 649);
            this.btnPlanPDown.Name = "btnPlanPDown";
            this.btnPlanPDown.Size = new System.Drawing.Size(100, 55);
            this.btnPlanPDown.TabIndex = 207;
            this.btnPlanPDown.Text = "下翻";
            this.btnPlanPDown.Click += new System.EventHandler(this.btnPlanPDown_Click);
            // 
            // btnPlanPUp
            // 
            this.btnPlanPUp.AllowFocus = false;
            this.btnPlanPUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPlanPUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlanPUp.Appearance.Options.UseFont = true;
            this.btnPlanPUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnPlanPUp.Location = new System.Drawing.Point(16, 649);
            this.btnPlanPUp.Name = "btnPlanPUp";
            this.btnPlanPUp.Size = new System.Drawing.Size(100, 55);
            this.btnPlanPUp.TabIndex = 130;
            this.btnPlanPUp.Text = "上翻";
            this.btnPlanPUp.Click += new System.EventHandler(this.btnPlanPUp_Click);
            // 
            // panel5
            // 
            panel5.BackColor = System.Drawing.Color.PaleTurquoise;
            panel5.Controls.Add(this.panelProduct);
            panel5.Controls.Add(lblChangeBoxMessage);
            panel5.Location = new System.Drawing.Point(342, 112);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(366, 241);
            panel5.TabIndex = 192;
            // 
            // panelProduct
            // 
            this.panelProduct.Controls.Add(this.txtDeliveryQuantity);
            this.panelProduct.Controls.Add(this.clblZero);
            this.panelProduct.Controls.Add(this.clblTara);
            this.panelProduct.Controls.Add(this.clblStable);
            this.panelProduct.Controls.Add(this.lblTare);
            this.panelProduct.Controls.Add(this.lblZero);
            this.panelProduct.Controls.Add(this.lblStable);
            this.panelProduct.Controls.Add(this.txtQuantity);
            this.panelProduct.Controls.Add(this.btnWeightShortage);
            this.panelProduct.Controls.Add(this.btnWeightCancel);
            this.panelProduct.Controls.Add(lblAmount);
            this.panelProduct.Controls.Add(label13);
            this.panelProduct.Controls.Add(lblPrice);
            this.panelProduct.Controls.Add(label14);
            this.panelProduct.Controls.Add(lblProductWeight);
            this.panelProduct.Controls.Add(label12);
            this.panelProduct.Controls.Add(lblProductName);
            this.panelProduct.Controls.Add(label10);
            this.panelProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProduct.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelProduct.Location = new System.Drawing.Point(0, 0);
            this.panelProduct.Name = "panelProduct";
            this.panelProduct.Size = new System.Drawing.Size(366, 241);
            this.panelProduct.TabIndex = 133;
            this.panelProduct.Visible = false;
            // 
            // txtDeliveryQuantity
            // 
            this.txtDeliveryQuantity.EditValue = "0";
            this.txtDeliveryQuantity.Location = new System.Drawing.Point(137, 113);
            this.txtDeliveryQuantity.Name = "txtDeliveryQuantity";
            this.txtDeliveryQuantity.Properties.Appearance.Font = new System.Drawing.Font("宋体", 24F, System.Drawing.FontStyle.Bold);
            this.txtDeliveryQuantity.Properties.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.txtDeliveryQuantity.Properties.Appearance.Options.UseFont = true;
            this.txtDeliveryQuantity.Properties.Appearance.Options.UseForeColor = true;
            this.txtDeliveryQuantity.Properties.AutoHeight = false;
            this.txtDeliveryQuantity.Properties.LookAndFeel.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.False;
            this.txtDeliveryQuantity.Properties.Mask.EditMask = "d";
            this.txtDeliveryQuantity.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtDeliveryQuantity.Properties.MaxLength = 4;
            this.txtDeliveryQuantity.Size = new System.Drawing.Size(140, 40);
            this.txtDeliveryQuantity.TabIndex = 359;
            this.txtDeliveryQuantity.Click += new System.EventHandler(this.deliveryquantity_Click);
            // 
            // clblZero
            // 
            this.clblZero.bColor = System.Drawing.Color.White;
            this.clblZero.CircleHeight = 20;
            this.clblZero.CircleWidth = 20;
            this.clblZero.Location = new System.Drawing.Point(141, 159);
            this.clblZero.Name = "clblZero";
            this.clblZero.Size = new System.Drawing.Size(21, 21);
            this.clblZero.TabIndex = 358;
            // 
            // clblTara
            // 
            this.clblTara.bColor = System.Drawing.Color.White;
            this.clblTara.CircleHeight = 20;
            this.clblTara.CircleWidth = 20;
            this.clblTara.Location = new System.Drawing.Point(239, 159);
            this.clblTara.Name = "clblTara";
            this.clblTara.Size = new System.Drawing.Size(21, 21);
            this.clblTara.TabIndex = 357;
            // 
            // clblStable
            // 
            this.clblStable.BackColor = System.Drawing.Color.PaleTurquoise;
            this.clblStable.bColor = System.Drawing.Color.White;
            this.clblStable.CircleHeight = 20;
            this.clblStable.CircleWidth = 20;
            this.clblStable.Location = new System.Drawing.Point(37, 159);
            this.clblStable.Name = "clblStable";
            this.clblStable.Size = new System.Drawing.Size(21, 21);
            this.clblStable.TabIndex = 356;
            // 
            // lblTare
            // 
            this.lblTare.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTare.ForeColor = System.Drawing.Color.Black;
            this.lblTare.Location = new System.Drawing.Point(263, 159);
            this.lblTare.Margin = new System.Windows.Forms.Padding(0);
            this.lblTare.Name = "lblTare";
            this.lblTare.Size = new System.Drawing.Size(82, 23);
            this.lblTare.TabIndex = 351;
            this.lblTare.Text = "皮重";
            // 
            // lblZero
            // 
            this.lblZero.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZero.ForeColor = System.Drawing.Color.Black;
            this.lblZero.Location = new System.Drawing.Point(165, 159);
            this.lblZero.Margin = new System.Windows.Forms.Padding(0);
            this.lblZero.Name = "lblZero";
            this.lblZero.Size = new System.Drawing.Size(43, 23);
            this.lblZero.TabIndex = 349;
            this.lblZero.Text = "零位";
            // 
            // lblStable
            // 
            this.lblStable.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStable.ForeColor = System.Drawing.Color.Black;
            this.lblStable.Location = new System.Drawing.Point(61, 159);
            this.lblStable.Margin = new System.Windows.Forms.Padding(0);
            this.lblStable.Name = "lblStable";
            this.lblStable.Size = new System.Drawing.Size(43, 23);
            this.lblStable.TabIndex = 347;
            this.lblStable.Text = "稳定";
            // 
            // txtQuantity
            // 
            this.txtQuantity.EditValue = "0";
            this.txtQuantity.Location = new System.Drawing.Point(137, 66);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Properties.Appearance.Font = new System.Drawing.Font("宋体", 24F, System.Drawing.FontStyle.Bold);
            this.txtQuantity.Properties.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.txtQuantity.Properties.Appearance.Options.UseFont = true;
            this.txtQuantity.Properties.Appearance.Options.UseForeColor = true;
            this.txtQuantity.Properties.AutoHeight = false;
            this.txtQuantity.Properties.LookAndFeel.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.False;
            this.txtQuantity.Properties.Mask.EditMask = "d";
            this.txtQuantity.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtQuantity.Properties.MaxLength = 7;
            this.txtQuantity.Size = new System.Drawing.Size(140, 40);
            this.txtQuantity.TabIndex = 345;
            this.txtQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuantity_KeyPress);
            this.txtQuantity.Click += new System.EventHandler(this.quantity_Click);
            // 
            // btnWeightShortage
            // 
            this.btnWeightShortage.AllowFocus = false;
            this.btnWeightShortage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWeightShortage.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnWeightShortage.Appearance.Options.UseFont = true;
            this.btnWeightShortage.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnWeightShortage.Location = new System.Drawing.Point(209, 195);
            this.btnWeightShortage.Name = "btnWeightShortage";
            this.btnWeightShortage.Size = new System.Drawing.Size(80, 38);
            this.btnWeightShortage.TabIndex = 344;
            this.btnWeightShortage.Text = "缺货";
            this.btnWeightShortage.Click += new System.EventHandler(this.btnWeightShortage_Click);
            // 
            // btnWeightCancel
            // 
            this.btnWeightCancel.AllowFocus = false;
            this.btnWeightCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWeightCancel.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnWeightCancel.Appearance.Options.UseFont = true;
            this.btnWeightCancel.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnWeightCancel.Location = new System.Drawing.Point(122, 195);
            this.btnWeightCancel.Name = "btnWeightCancel";
            this.btnWeightCancel.Size = new System.Drawing.Size(80, 38);
            this.btnWeightCancel.TabIndex = 343;
            this.btnWeightCancel.Text = "取消";
            this.btnWeightCancel.Click += new System.EventHandler(this.btnWeightCancel_Click);
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Location = new System.Drawing.Point(257, 119);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(0, 20);
            this.lblAmount.TabIndex = 8;
            this.lblAmount.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(192, 119);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(62, 20);
            this.label13.TabIndex = 7;
            this.label13.Text = "金额:";
            this.label13.Visible = false;
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(97, 119);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(0, 20);
            this.lblPrice.TabIndex = 6;
            this.lblPrice.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(13, 119);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(115, 20);
            this.label14.TabIndex = 5;
            this.label14.Text = "只数/袋数:";
            // 
            // lblProductWeight
            // 
            this.lblProductWeight.AutoSize = true;
            this.lblProductWeight.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProductWeight.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblProductWeight.Location = new System.Drawing.Point(132, 72);
            this.lblProductWeight.Name = "lblProductWeight";
            this.lblProductWeight.Size = new System.Drawing.Size(110, 35);
            this.lblProductWeight.TabIndex = 4;
            this.lblProductWeight.Text = "0.000";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 83);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(115, 20);
            this.label12.TabIndex = 3;
            this.label12.Text = "数量/重量:";
            // 
            // lblProductName
            // 
            this.lblProductName.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            this.lblProductName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblProductName.Location = new System.Drawing.Point(112, 7);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(249, 60);
            this.lblProductName.TabIndex = 2;
            this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(2, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(104, 20);
            this.label10.TabIndex = 1;
            this.label10.Text = "当前商品:";
            // 
            // lblChangeBoxMessage
            // 
            this.lblChangeBoxMessage.AutoSize = true;
            this.lblChangeBoxMessage.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold);
            this.lblChangeBoxMessage.ForeColor = System.Drawing.Color.Red;
            this.lblChangeBoxMessage.Location = new System.Drawing.Point(44, 51);
            this.lblChangeBoxMessage.Name = "lblChangeBoxMessage";
            this.lblChangeBoxMessage.Size = new System.Drawing.Size(0, 19);
            this.lblChangeBoxMessage.TabIndex = 132;
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            panel3.Controls.Add(this.lab_psmode);
            panel3.Controls.Add(label5);
            panel3.Controls.Add(this.postingDate);
            panel3.Controls.Add(label4);
            panel3.Controls.Add(this.lblStoreName);
            panel3.Controls.Add(this.lblFacilityName);
            panel3.Controls.Add(label6);
            panel3.Controls.Add(label1);
            panel3.Location = new System.Drawing.Point(0, 54);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(708, 58);
            panel3.TabIndex = 190;
            // 
            // lab_psmode
            // 
            this.lab_psmode.BackColor = System.Drawing.Color.Transparent;
            this.lab_psmode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lab_psmode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lab_psmode.Location = new System.Drawing.Point(86, 4);
            this.lab_psmode.Name = "lab_psmode";
            this.lab_psmode.Size = new System.Drawing.Size(88, 22);
            this.lab_psmode.TabIndex = 183;
            this.lab_psmode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            label5.Location = new System.Drawing.Point(4, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(80, 15);
            label5.TabIndex = 134;
            label5.Text = "配送模式:";
            // 
            // postingDate
            // 
            this.postingDate.AutoSize = true;
            this.postingDate.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.postingDate.Location = new System.Drawing.Point(85, 33);
            this.postingDate.Name = "postingDate";
            this.postingDate.Size = new System.Drawing.Size(0, 15);
            this.postingDate.TabIndex = 133;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            label4.Location = new System.Drawing.Point(4, 33);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(80, 15);
            label4.TabIndex = 132;
            label4.Text = "业务日期:";
            // 
            // lblStoreName
            // 
            this.lblStoreName.AutoSize = true;
            this.lblStoreName.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblStoreName.Location = new System.Drawing.Point(266, 34);
            this.lblStoreName.Name = "lblStoreName";
            this.lblStoreName.Size = new System.Drawing.Size(0, 15);
            this.lblStoreName.TabIndex = 130;
            // 
            // lblFacilityName
            // 
            this.lblFacilityName.AutoSize = true;
            this.lblFacilityName.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblFacilityName.Location = new System.Drawing.Point(266, 6);
            this.lblFacilityName.Name = "lblFacilityName";
            this.lblFacilityName.Size = new System.Drawing.Size(0, 15);
            this.lblFacilityName.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            label6.Location = new System.Drawing.Point(188, 6);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(80, 15);
            label6.TabIndex = 0;
            label6.Text = "出库仓库:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            label1.Location = new System.Drawing.Point(188, 33);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(80, 15);
            label1.TabIndex = 124;
            label1.Text = "配送门店:";
            // 
            // btn_0
            // 
            this.btn_0.AllowFocus = false;
            this.btn_0.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_0.Appearance.Options.UseFont = true;
            this.btn_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_0.Location = new System.Drawing.Point(711, 643);
            this.btn_0.Name = "btn_0";
            this.btn_0.Size = new System.Drawing.Size(78, 65);
            this.btn_0.TabIndex = 189;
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
            this.btn_00.Location = new System.Drawing.Point(788, 643);
            this.btn_00.Name = "btn_00";
            this.btn_00.Size = new System.Drawing.Size(78, 65);
            this.btn_00.TabIndex = 188;
            this.btn_00.Text = "00";
            this.btn_00.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_point
            // 
            this.btn_point.AllowFocus = false;
            this.btn_point.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_point.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_point.Appearance.Options.UseFont = true;
            this.btn_point.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_point.Location = new System.Drawing.Point(867, 643);
            this.btn_point.Name = "btn_point";
            this.btn_point.Size = new System.Drawing.Size(78, 65);
            this.btn_point.TabIndex = 187;
            this.btn_point.Text = ".";
            this.btn_point.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_1
            // 
            this.btn_1.AllowFocus = false;
            this.btn_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_1.Appearance.Options.UseFont = true;
            this.btn_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_1.Location = new System.Drawing.Point(711, 578);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new System.Drawing.Size(78, 65);
            this.btn_1.TabIndex = 185;
            this.btn_1.Text = "1";
            this.btn_1.Click += new System.EventHandler(this.number_Click);
            // 
            // btn2
            // 
            this.btn2.AllowFocus = false;
            this.btn2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn2.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn2.Appearance.Options.UseFont = true;
            this.btn2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn2.Location = new System.Drawing.Point(788, 578);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(78, 65);
            this.btn2.TabIndex = 184;
            this.btn2.Text = "2";
            this.btn2.Click += new System.EventHandler(this.number_Click);
            // 
            // btn_3
            // 
            this.btn_3.AllowFocus = false;
            this.btn_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_3.Appearance.Options.UseFont = true;
            this.btn_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_3.Location = new System.Drawing.Point(867, 578);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new System.Drawing.Size(78, 65);
            this.btn_3.TabIndex = 183;
            this.btn_3.Text = "3";
            this.btn_3.Click += new System.EventHandler(this.number_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.AllowFocus = false;
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnConfirm.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnConfirm.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConfirm.Appearance.Options.UseBackColor = true;
            this.btnConfirm.Appearance.Options.UseBorderColor = true;
            this.btnConfirm.Appearance.Options.UseFont = true;
            this.btnConfirm.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnConfirm.Location = new System.Drawing.Point(945, 578);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(78, 129);
            this.btnConfirm.TabIndex = 182;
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
            this.btn_4.Location = new System.Drawing.Point(711, 513);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new System.Drawing.Size(78, 65);
            this.btn_4.TabIndex = 181;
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
            this.btn_5.Location = new System.Drawing.Point(788, 513);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new System.Drawing.Size(78, 65);
            this.btn_5.TabIndex = 180;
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
            this.btn_6.Location = new System.Drawing.Point(867, 513);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new System.Drawing.Size(78, 65);
            this.btn_6.TabIndex = 179;
            this.btn_6.Text = "6";
            this.btn_6.Click += new System.EventHandler(this.number_Click);
            // 
            // btnBack
            // 
            this.btnBack.AllowFocus = false;
            this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBack.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnBack.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnBack.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBack.Appearance.Options.UseBackColor = true;
            this.btnBack.Appearance.Options.UseBorderColor = true;
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnBack.Location = new System.Drawing.Point(945, 513);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(78, 65);
            this.btnBack.TabIndex = 178;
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
            this.btn_7.Location = new System.Drawing.Point(711, 448);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new System.Drawing.Size(78, 65);
            this.btn_7.TabIndex = 135;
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
            this.btn_8.Location = new System.Drawing.Point(788, 448);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new System.Drawing.Size(78, 65);
            this.btn_8.TabIndex = 134;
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
            this.btn_9.Location = new System.Drawing.Point(867, 448);
            this.btn_9.Name = "btn_9";
            this.btn_9.Size = new System.Drawing.Size(78, 65);
            this.btn_9.TabIndex = 133;
            this.btn_9.Text = "9";
            this.btn_9.Click += new System.EventHandler(this.number_Click);
            // 
            // btnClear
            // 
            this.btnClear.AllowFocus = false;
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClear.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnClear.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnClear.Appearance.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.Appearance.Options.UseBackColor = true;
            this.btnClear.Appearance.Options.UseBorderColor = true;
            this.btnClear.Appearance.Options.UseFont = true;
            this.btnClear.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnClear.Location = new System.Drawing.Point(945, 448);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(78, 65);
            this.btnClear.TabIndex = 132;
            this.btnClear.Text = "清空";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            panel2.Controls.Add(this.lblPlanName);
            panel2.Controls.Add(label9);
            panel2.Controls.Add(this.btnReturn);
            panel2.Controls.Add(this.lblTaraW);
            panel2.Controls.Add(this.lblCurrentWeight);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(label3);
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1024, 53);
            panel2.TabIndex = 0;
            // 
            // lblPlanName
            // 
            this.lblPlanName.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold);
            this.lblPlanName.ForeColor = System.Drawing.Color.White;
            this.lblPlanName.Location = new System.Drawing.Point(119, 2);
            this.lblPlanName.Name = "lblPlanName";
            this.lblPlanName.Size = new System.Drawing.Size(281, 49);
            this.lblPlanName.TabIndex = 132;
            this.lblPlanName.Text = "配送线路";
            this.lblPlanName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            label9.ForeColor = System.Drawing.SystemColors.HotTrack;
            label9.Location = new System.Drawing.Point(12, 14);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(110, 24);
            label9.TabIndex = 131;
            label9.Text = "自动配送";
            // 
            // btnReturn
            // 
            this.btnReturn.AllowFocus = false;
            this.btnReturn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnReturn.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnReturn.Location = new System.Drawing.Point(902, 2);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(118, 49);
            this.btnReturn.TabIndex = 129;
            this.btnReturn.Text = "退出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // lblTaraW
            // 
            this.lblTaraW.AutoSize = true;
            this.lblTaraW.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTaraW.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblTaraW.Location = new System.Drawing.Point(795, 17);
            this.lblTaraW.Name = "lblTaraW";
            this.lblTaraW.Size = new System.Drawing.Size(64, 20);
            this.lblTaraW.TabIndex = 128;
            this.lblTaraW.Text = "0.000";
            // 
            // lblCurrentWeight
            // 
            this.lblCurrentWeight.AutoSize = true;
            this.lblCurrentWeight.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCurrentWeight.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblCurrentWeight.Location = new System.Drawing.Point(557, 17);
            this.lblCurrentWeight.Name = "lblCurrentWeight";
            this.lblCurrentWeight.Size = new System.Drawing.Size(64, 20);
            this.lblCurrentWeight.TabIndex = 127;
            this.lblCurrentWeight.Text = "0.000";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            label2.Location = new System.Drawing.Point(406, 17);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(148, 20);
            label2.TabIndex = 125;
            label2.Text = "当前重量(KG):";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label3.ForeColor = System.Drawing.SystemColors.HotTrack;
            label3.Location = new System.Drawing.Point(678, 17);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(106, 20);
            label3.TabIndex = 126;
            label3.Text = "皮量(KG):";
            // 
            // OnLineAutoDeliveryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 712);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "OnLineAutoDeliveryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "门店管理系统";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoDelivery_FormClosed);
            this.Load += new System.EventHandler(this.OnLineAutoDeliveryForm_Load);
            this.Shown += new System.EventHandler(this.OnLineAutoDeliveryForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnLineAutoDeliveryForm_KeyDown);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.deleteType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDataPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDataPlan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panelProduct.ResumeLayout(false);
            this.panelProduct.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeliveryQuantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).EndInit();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
