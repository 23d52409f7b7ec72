namespace ManualDistribute
{
    partial class ManualDelivery
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel_productList = new System.Windows.Forms.Panel();
            this.panel_category = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panelProduct = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.lblTaraW = new System.Windows.Forms.Label();
            this.lblCurrentWeight = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblFacilityName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStoreName = new System.Windows.Forms.Label();
            this.vaCb1 = new System.Windows.Forms.Label();
            this.vaCb2 = new System.Windows.Forms.Label();
            this.vaCb3 = new System.Windows.Forms.Label();
            this.vaCb4 = new System.Windows.Forms.Label();
            this.btnProduct_1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_4 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_5 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_6 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_7 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_8 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_9 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_10 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_11 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_12 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_13 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_14 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_15 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_16 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_17 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_18 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_19 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_20 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_21 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_22 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_23 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_24 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_25 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_26 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_27 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_28 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_29 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_30 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_31 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_32 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_33 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_34 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProductUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnProductDown = new DevExpress.XtraEditors.SimpleButton();
            this.btncategory_0 = new PosCommons.UI.SoundButton();
            this.btncategory_1 = new PosCommons.UI.SoundButton();
            this.btncategory_2 = new PosCommons.UI.SoundButton();
            this.btncategory_3 = new PosCommons.UI.SoundButton();
            this.btnCategoryUp = new PosCommons.UI.SoundButton();
            this.btnCategoryDown = new PosCommons.UI.SoundButton();
            this.gcData = new DevExpress.XtraGrid.GridControl();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtDeliveryQuantity = new DevExpress.XtraEditors.TextEdit();
            this.clblZero = new PosCommons.UI.CircleLabel();
            this.clblTara = new PosCommons.UI.CircleLabel();
            this.clblStable = new PosCommons.UI.CircleLabel();
            this.lblTare = new System.Windows.Forms.Label();
            this.lblZero = new System.Windows.Forms.Label();
            this.lblStable = new System.Windows.Forms.Label();
            this.txtQuantity = new DevExpress.XtraEditors.TextEdit();
            this.btnWeightShortage = new DevExpress.XtraEditors.SimpleButton();
            this.btnWeightCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblAmount = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.lblProductWeight = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lblBoxDeviationMessage = new DevExpress.XtraEditors.LabelControl();
            this.btnChoiceStore = new DevExpress.XtraEditors.SimpleButton();
            this.btnChoiceDC = new DevExpress.XtraEditors.SimpleButton();
            this.btnInvalid = new DevExpress.XtraEditors.SimpleButton();
            this.btnChoiceFacility = new DevExpress.XtraEditors.SimpleButton();
            this.btnTare = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearTare = new DevExpress.XtraEditors.SimpleButton();
            this.btnFixedTare = new DevExpress.XtraEditors.SimpleButton();
            this.btnWeight = new DevExpress.XtraEditors.SimpleButton();
            this.btnChoiceProductDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeleteAllProduct = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeliveryPUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeliveryPDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnComplete = new DevExpress.XtraEditors.SimpleButton();
            this.cbCarryBox = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btn_7 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_8 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_9 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btn_4 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_5 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_6 = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btn_1 = new DevExpress.XtraEditors.SimpleButton();
            this.btn2 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btn_0 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_00 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton15 = new DevExpress.XtraEditors.SimpleButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel_productList.SuspendLayout();
            this.panel_category.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panelProduct.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeliveryQuantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.btnProductUp);
            this.panel1.Controls.Add(this.btnProductDown);
            this.panel1.Controls.Add(this.btnCategoryUp);
            this.panel1.Controls.Add(this.btnCategoryDown);
            this.panel1.Controls.Add(this.panel_category);
            this.panel1.Controls.Add(this.panel_productList);
            this.panel1.Controls.Add(this.gcData);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.lblBoxDeviationMessage);
            this.panel1.Controls.Add(this.btnChoiceStore);
            this.panel1.Controls.Add(this.btnChoiceDC);
            this.panel1.Controls.Add(this.btnInvalid);
            this.panel1.Controls.Add(this.btnChoiceFacility);
            this.panel1.Controls.Add(this.btnTare);
            this.panel1.Controls.Add(this.btnClearTare);
            this.panel1.Controls.Add(this.btnFixedTare);
            this.panel1.Controls.Add(this.btnWeight);
            this.panel1.Controls.Add(this.btnChoiceProductDelete);
            this.panel1.Controls.Add(this.btnDeleteAllProduct);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.simpleButton1);
            this.panel1.Controls.Add(this.btnDeliveryPUp);
            this.panel1.Controls.Add(this.btnDeliveryPDown);
            this.panel1.Controls.Add(this.btnComplete);
            this.panel1.Controls.Add(this.cbCarryBox);
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Controls.Add(this.btn_7);
            this.panel1.Controls.Add(this.btn_8);
            this.panel1.Controls.Add(this.btn_9);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btn_4);
            this.panel1.Controls.Add(this.btn_5);
            this.panel1.Controls.Add(this.btn_6);
            this.panel1.Controls.Add(this.btnBack);
            this.panel1.Controls.Add(this.btn_1);
            this.panel1.Controls.Add(this.btn2);
            this.panel1.Controls.Add(this.btn_3);
            this.panel1.Controls.Add(this.btnConfirm);
            this.panel1.Controls.Add(this.btn_0);
            this.panel1.Controls.Add(this.btn_00);
            this.panel1.Controls.Add(this.simpleButton15);
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1024, 768);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.btnReturn);
            this.panel2.Controls.Add(this.lblTaraW);
            this.panel2.Controls.Add(this.lblCurrentWeight);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1024, 53);
            this.panel2.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label30);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.lblFacilityName);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.lblStoreName);
            this.panel3.Controls.Add(this.vaCb1);
            this.panel3.Controls.Add(this.vaCb2);
            this.panel3.Controls.Add(this.vaCb3);
            this.panel3.Controls.Add(this.vaCb4);
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.panel3.Location = new System.Drawing.Point(0, 54);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(708, 58);
            this.panel3.TabIndex = 190;
            // 
            // panel_productList
            // 
            this.panel_productList.Controls.Add(this.btnProduct_1);
            this.panel_productList.Controls.Add(this.btnProduct_2);
            this.panel_productList.Controls.Add(this.btnProduct_3);
            this.panel_productList.Controls.Add(this.btnProduct_4);
            this.panel_productList.Controls.Add(this.btnProduct_5);
            this.panel_productList.Controls.Add(this.btnProduct_6);
            this.panel_productList.Controls.Add(this.btnProduct_7);
            this.panel_productList.Controls.Add(this.btnProduct_8);
            this.panel_productList.Controls.Add(this.btnProduct_9);
            this.panel_productList.Controls.Add(this.btnProduct_10);
            this.panel_productList.Controls.Add(this.btnProduct_11);
            this.panel_productList.Controls.Add(this.btnProduct_12);
            this.panel_productList.Controls.Add(this.btnProduct_13);
            this.panel_productList.Controls.Add(this.btnProduct_14);
            this.panel_productList.Controls.Add(this.btnProduct_15);
            this.panel_productList.Controls.Add(this.btnProduct_16);
            this.panel_productList.Controls.Add(this.btnProduct_17);
            this.panel_productList.Controls.Add(this.btnProduct_18);
            this.panel_productList.Controls.Add(this.btnProduct_19);
            this.panel_productList.Controls.Add(this.btnProduct_20);
            this.panel_productList.Controls.Add(this.btnProduct_21);
            this.panel_productList.Controls.Add(this.btnProduct_22);
            this.panel_productList.Controls.Add(this.btnProduct_23);
            this.panel_productList.Controls.Add(this.btnProduct_24);
            this.panel_productList.Controls.Add(this.btnProduct_25);
            this.panel_productList.Controls.Add(this.btnProduct_26);
            this.panel_productList.Controls.Add(this.btnProduct_27);
            this.panel_productList.Controls.Add(this.btnProduct_28);
            this.panel_productList.Controls.Add(this.btnProduct_29);
            this.panel_productList.Controls.Add(this.btnProduct_30);
            this.panel_productList.Controls.Add(this.btnProduct_31);
            this.panel_productList.Controls.Add(this.btnProduct_32);
            this.panel_productList.Controls.Add(this.btnProduct_33);
            this.panel_productList.Controls.Add(this.btnProduct_34);
            this.panel_productList.Location = new System.Drawing.Point(0, 112);
            this.panel_productList.Name = "panel_productList";
            this.panel_productList.Size = new System.Drawing.Size(607, 364);
            this.panel_productList.TabIndex = 419;
            // 
            // panel_category
            // 
            this.panel_category.Controls.Add(this.btncategory_0);
            this.panel_category.Controls.Add(this.btncategory_1);
            this.panel_category.Controls.Add(this.btncategory_2);
            this.panel_category.Controls.Add(this.btncategory_3);
            this.panel_category.Location = new System.Drawing.Point(607, 112);
            this.panel_category.Name = "panel_category";
            this.panel_category.Size = new System.Drawing.Size(101, 240);
            this.panel_category.TabIndex = 434;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.PaleTurquoise;
            this.panel5.Controls.Add(this.panelProduct);
            this.panel5.Location = new System.Drawing.Point(342, 478);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(366, 241);
            this.panel5.TabIndex = 192;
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
            this.panelProduct.Controls.Add(this.lblAmount);
            this.panelProduct.Controls.Add(this.label13);
            this.panelProduct.Controls.Add(this.lblPrice);
            this.panelProduct.Controls.Add(this.label14);
            this.panelProduct.Controls.Add(this.lblProductWeight);
            this.panelProduct.Controls.Add(this.label12);
            this.panelProduct.Controls.Add(this.lblProductName);
            this.panelProduct.Controls.Add(this.label10);
            this.panelProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProduct.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelProduct.Location = new System.Drawing.Point(0, 0);
            this.panelProduct.Name = "panelProduct";
            this.panelProduct.Size = new System.Drawing.Size(366, 241);
            this.panelProduct.TabIndex = 133;
            this.panelProduct.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label9.Location = new System.Drawing.Point(12, 14);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 24);
            this.label9.TabIndex = 131;
            this.label9.Text = "手动配送";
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
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label2.Location = new System.Drawing.Point(406, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(148, 20);
            this.label2.TabIndex = 125;
            this.label2.Text = "当前重量(KG):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label3.Location = new System.Drawing.Point(678, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 20);
            this.label3.TabIndex = 126;
            this.label3.Text = "皮量(KG):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(4, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 15);
            this.label5.TabIndex = 134;
            this.label5.Text = "配送模式:";
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(86, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 22);
            this.label7.TabIndex = 183;
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(4, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 15);
            this.label4.TabIndex = 132;
            this.label4.Text = "业务日期:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label30.Location = new System.Drawing.Point(85, 33);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(0, 15);
            this.label30.TabIndex = 133;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(188, 6);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "出库仓库:";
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(188, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 15);
            this.label1.TabIndex = 124;
            this.label1.Text = "配送门店:";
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
            // vaCb1
            // 
            this.vaCb1.AutoSize = true;
            this.vaCb1.Location = new System.Drawing.Point(600, 6);
            this.vaCb1.Name = "vaCb1";
            this.vaCb1.Size = new System.Drawing.Size(0, 12);
            this.vaCb1.TabIndex = 501;
            this.vaCb1.Visible = false;
            // 
            // vaCb2
            // 
            this.vaCb2.AutoSize = true;
            this.vaCb2.Location = new System.Drawing.Point(600, 18);
            this.vaCb2.Name = "vaCb2";
            this.vaCb2.Size = new System.Drawing.Size(0, 12);
            this.vaCb2.TabIndex = 502;
            this.vaCb2.Visible = false;
            // 
            // vaCb3
            // 
            this.vaCb3.AutoSize = true;
            this.vaCb3.Location = new System.Drawing.Point(600, 30);
            this.vaCb3.Name = "vaCb3";
            this.vaCb3.Size = new System.Drawing.Size(0, 12);
            this.vaCb3.TabIndex = 503;
            this.vaCb3.Visible = false;
            // 
            // vaCb4
            // 
            this.vaCb4.AutoSize = true;
            this.vaCb4.Location = new System.Drawing.Point(600, 42);
            this.vaCb4.Name = "vaCb4";
            this.vaCb4.Size = new System.Drawing.Size(0, 12);
            this.vaCb4.TabIndex = 504;
            this.vaCb4.Visible = false;
            // 
            // btnProduct_1
            // 
            this.btnProduct_1.AllowFocus = false;
            this.btnProduct_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_1.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_1.Appearance.Options.UseFont = true;
            this.btnProduct_1.Appearance.Options.UseForeColor = true;
            this.btnProduct_1.Appearance.Options.UseTextOptions = true;
            this.btnProduct_1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_1.Location = new System.Drawing.Point(2, 2);
            this.btnProduct_1.Name = "btnProduct_1";
            this.btnProduct_1.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_1.TabIndex = 364;
            this.btnProduct_1.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_2
            // 
            this.btnProduct_2.AllowFocus = false;
            this.btnProduct_2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_2.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_2.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_2.Appearance.Options.UseFont = true;
            this.btnProduct_2.Appearance.Options.UseForeColor = true;
            this.btnProduct_2.Appearance.Options.UseTextOptions = true;
            this.btnProduct_2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_2.Location = new System.Drawing.Point(2, 62);
            this.btnProduct_2.Name = "btnProduct_2";
            this.btnProduct_2.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_2.TabIndex = 373;
            this.btnProduct_2.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_3
            // 
            this.btnProduct_3.AllowFocus = false;
            this.btnProduct_3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_3.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_3.Appearance.Options.UseFont = true;
            this.btnProduct_3.Appearance.Options.UseForeColor = true;
            this.btnProduct_3.Appearance.Options.UseTextOptions = true;
            this.btnProduct_3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_3.Location = new System.Drawing.Point(2, 122);
            this.btnProduct_3.Name = "btnProduct_3";
            this.btnProduct_3.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_3.TabIndex = 380;
            this.btnProduct_3.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_4
            // 
            this.btnProduct_4.AllowFocus = false;
            this.btnProduct_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_4.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_4.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_4.Appearance.Options.UseFont = true;
            this.btnProduct_4.Appearance.Options.UseForeColor = true;
            this.btnProduct_4.Appearance.Options.UseTextOptions = true;
            this.btnProduct_4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_4.Location = new System.Drawing.Point(2, 182);
            this.btnProduct_4.Name = "btnProduct_4";
            this.btnProduct_4.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_4.TabIndex = 387;
            this.btnProduct_4.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_5
            // 
            this.btnProduct_5.AllowFocus = false;
            this.btnProduct_5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_5.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_5.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_5.Appearance.Options.UseFont = true;
            this.btnProduct_5.Appearance.Options.UseForeColor = true;
            this.btnProduct_5.Appearance.Options.UseTextOptions = true;
            this.btnProduct_5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_5.Location = new System.Drawing.Point(2, 242);
            this.btnProduct_5.Name = "btnProduct_5";
            this.btnProduct_5.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_5.TabIndex = 394;
            this.btnProduct_5.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_6
            // 
            this.btnProduct_6.AllowFocus = false;
            this.btnProduct_6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_6.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_6.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_6.Appearance.Options.UseFont = true;
            this.btnProduct_6.Appearance.Options.UseForeColor = true;
            this.btnProduct_6.Appearance.Options.UseTextOptions = true;
            this.btnProduct_6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_6.Location = new System.Drawing.Point(2, 302);
            this.btnProduct_6.Name = "btnProduct_6";
            this.btnProduct_6.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_6.TabIndex = 401;
            this.btnProduct_6.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_7
            // 
            this.btnProduct_7.AllowFocus = false;
            this.btnProduct_7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_7.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_7.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_7.Appearance.Options.UseFont = true;
            this.btnProduct_7.Appearance.Options.UseForeColor = true;
            this.btnProduct_7.Appearance.Options.UseTextOptions = true;
            this.btnProduct_7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_7.Location = new System.Drawing.Point(103, 2);
            this.btnProduct_7.Name = "btnProduct_7";
            this.btnProduct_7.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_7.TabIndex = 363;
            this.btnProduct_7.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_8
            // 
            this.btnProduct_8.AllowFocus = false;
            this.btnProduct_8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_8.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_8.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_8.Appearance.Options.UseFont = true;
            this.btnProduct_8.Appearance.Options.UseForeColor = true;
            this.btnProduct_8.Appearance.Options.UseTextOptions = true;
            this.btnProduct_8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_8.Location = new System.Drawing.Point(103, 62);
            this.btnProduct_8.Name = "btnProduct_8";
            this.btnProduct_8.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_8.TabIndex = 372;
            this.btnProduct_8.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_9
            // 
            this.btnProduct_9.AllowFocus = false;
            this.btnProduct_9.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_9.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_9.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_9.Appearance.Options.UseFont = true;
            this.btnProduct_9.Appearance.Options.UseForeColor = true;
            this.btnProduct_9.Appearance.Options.UseTextOptions = true;
            this.btnProduct_9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_9.Location = new System.Drawing.Point(103, 122);
            this.btnProduct_9.Name = "btnProduct_9";
            this.btnProduct_9.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_9.TabIndex = 379;
            this.btnProduct_9.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_10
            // 
            this.btnProduct_10.AllowFocus = false;
            this.btnProduct_10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_10.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_10.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_10.Appearance.Options.UseFont = true;
            this.btnProduct_10.Appearance.Options.UseForeColor = true;
            this.btnProduct_10.Appearance.Options.UseTextOptions = true;
            this.btnProduct_10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_10.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_10.Location = new System.Drawing.Point(103, 182);
            this.btnProduct_10.Name = "btnProduct_10";
            this.btnProduct_10.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_10.TabIndex = 386;
            this.btnProduct_10.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_11
            // 
            this.btnProduct_11.AllowFocus = false;
            this.btnProduct_11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_11.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_11.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_11.Appearance.Options.UseFont = true;
            this.btnProduct_11.Appearance.Options.UseForeColor = true;
            this.btnProduct_11.Appearance.Options.UseTextOptions = true;
            this.btnProduct_11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_11.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_11.Location = new System.Drawing.Point(103, 242);
            this.btnProduct_11.Name = "btnProduct_11";
            this.btnProduct_11.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_11.TabIndex = 393;
            this.btnProduct_11.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_12
            // 
            this.btnProduct_12.AllowFocus = false;
            this.btnProduct_12.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_12.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_12.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_12.Appearance.Options.UseFont = true;
            this.btnProduct_12.Appearance.Options.UseForeColor = true;
            this.btnProduct_12.Appearance.Options.UseTextOptions = true;
            this.btnProduct_12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_12.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_12.Location = new System.Drawing.Point(103, 302);
            this.btnProduct_12.Name = "btnProduct_12";
            this.btnProduct_12.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_12.TabIndex = 400;
            this.btnProduct_12.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_13
            // 
            this.btnProduct_13.AllowFocus = false;
            this.btnProduct_13.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_13.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_13.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_13.Appearance.Options.UseFont = true;
            this.btnProduct_13.Appearance.Options.UseForeColor = true;
            this.btnProduct_13.Appearance.Options.UseTextOptions = true;
            this.btnProduct_13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_13.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_13.Location = new System.Drawing.Point(204, 2);
            this.btnProduct_13.Name = "btnProduct_13";
            this.btnProduct_13.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_13.TabIndex = 362;
            this.btnProduct_13.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_14
            // 
            this.btnProduct_14.AllowFocus = false;
            this.btnProduct_14.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_14.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_14.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_14.Appearance.Options.UseFont = true;
            this.btnProduct_14.Appearance.Options.UseForeColor = true;
            this.btnProduct_14.Appearance.Options.UseTextOptions = true;
            this.btnProduct_14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_14.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_14.Location = new System.Drawing.Point(204, 62);
            this.btnProduct_14.Name = "btnProduct_14";
            this.btnProduct_14.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_14.TabIndex = 371;
            this.btnProduct_14.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_15
            // 
            this.btnProduct_15.AllowFocus = false;
            this.btnProduct_15.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_15.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_15.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_15.Appearance.Options.UseFont = true;
            this.btnProduct_15.Appearance.Options.UseForeColor = true;
            this.btnProduct_15.Appearance.Options.UseTextOptions = true;
            this.btnProduct_15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_15.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_15.Location = new System.Drawing.Point(204, 122);
            this.btnProduct_15.Name = "btnProduct_15";
            this.btnProduct_15.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_15.TabIndex = 378;
            this.btnProduct_15.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_16
            // 
            this.btnProduct_16.AllowFocus = false;
            this.btnProduct_16.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_16.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_16.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_16.Appearance.Options.UseFont = true;
            this.btnProduct_16.Appearance.Options.UseForeColor = true;
            this.btnProduct_16.Appearance.Options.UseTextOptions = true;
            this.btnProduct_16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_16.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_16.Location = new System.Drawing.Point(204, 182);
            this.btnProduct_16.Name = "btnProduct_16";
            this.btnProduct_16.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_16.TabIndex = 385;
            this.btnProduct_16.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_17
            // 
            this.btnProduct_17.AllowFocus = false;
            this.btnProduct_17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_17.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_17.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_17.Appearance.Options.UseFont = true;
            this.btnProduct_17.Appearance.Options.UseForeColor = true;
            this.btnProduct_17.Appearance.Options.UseTextOptions = true;
            this.btnProduct_17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_17.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_17.Location = new System.Drawing.Point(204, 242);
            this.btnProduct_17.Name = "btnProduct_17";
            this.btnProduct_17.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_17.TabIndex = 392;
            this.btnProduct_17.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_18
            // 
            this.btnProduct_18.AllowFocus = false;
            this.btnProduct_18.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_18.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_18.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_18.Appearance.Options.UseFont = true;
            this.btnProduct_18.Appearance.Options.UseForeColor = true;
            this.btnProduct_18.Appearance.Options.UseTextOptions = true;
            this.btnProduct_18.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_18.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_18.Location = new System.Drawing.Point(204, 302);
            this.btnProduct_18.Name = "btnProduct_18";
            this.btnProduct_18.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_18.TabIndex = 399;
            this.btnProduct_18.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_19
            // 
            this.btnProduct_19.AllowFocus = false;
            this.btnProduct_19.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_19.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_19.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_19.Appearance.Options.UseFont = true;
            this.btnProduct_19.Appearance.Options.UseForeColor = true;
            this.btnProduct_19.Appearance.Options.UseTextOptions = true;
            this.btnProduct_19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_19.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_19.Location = new System.Drawing.Point(305, 2);
            this.btnProduct_19.Name = "btnProduct_19";
            this.btnProduct_19.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_19.TabIndex = 361;
            this.btnProduct_19.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_20
            // 
            this.btnProduct_20.AllowFocus = false;
            this.btnProduct_20.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_20.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_20.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_20.Appearance.Options.UseFont = true;
            this.btnProduct_20.Appearance.Options.UseForeColor = true;
            this.btnProduct_20.Appearance.Options.UseTextOptions = true;
            this.btnProduct_20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_20.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_20.Location = new System.Drawing.Point(305, 62);
            this.btnProduct_20.Name = "btnProduct_20";
            this.btnProduct_20.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_20.TabIndex = 370;
            this.btnProduct_20.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_21
            // 
            this.btnProduct_21.AllowFocus = false;
            this.btnProduct_21.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_21.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_21.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_21.Appearance.Options.UseFont = true;
            this.btnProduct_21.Appearance.Options.UseForeColor = true;
            this.btnProduct_21.Appearance.Options.UseTextOptions = true;
            this.btnProduct_21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_21.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_21.Location = new System.Drawing.Point(305, 122);
            this.btnProduct_21.Name = "btnProduct_21";
            this.btnProduct_21.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_21.TabIndex = 377;
            this.btnProduct_21.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_22
            // 
            this.btnProduct_22.AllowFocus = false;
            this.btnProduct_22.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_22.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_22.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_22.Appearance.Options.UseFont = true;
            this.btnProduct_22.Appearance.Options.UseForeColor = true;
            this.btnProduct_22.Appearance.Options.UseTextOptions = true;
            this.btnProduct_22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_22.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_22.Location = new System.Drawing.Point(305, 182);
            this.btnProduct_22.Name = "btnProduct_22";
            this.btnProduct_22.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_22.TabIndex = 384;
            this.btnProduct_22.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_23
            // 
            this.btnProduct_23.AllowFocus = false;
            this.btnProduct_23.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_23.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_23.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_23.Appearance.Options.UseFont = true;
            this.btnProduct_23.Appearance.Options.UseForeColor = true;
            this.btnProduct_23.Appearance.Options.UseTextOptions = true;
            this.btnProduct_23.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_23.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_23.Location = new System.Drawing.Point(305, 242);
            this.btnProduct_23.Name = "btnProduct_23";
            this.btnProduct_23.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_23.TabIndex = 391;
            this.btnProduct_23.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_24
            // 
            this.btnProduct_24.AllowFocus = false;
            this.btnProduct_24.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_24.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_24.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_24.Appearance.Options.UseFont = true;
            this.btnProduct_24.Appearance.Options.UseForeColor = true;
            this.btnProduct_24.Appearance.Options.UseTextOptions = true;
            this.btnProduct_24.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_24.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_24.Location = new System.Drawing.Point(305, 302);
            this.btnProduct_24.Name = "btnProduct_24";
            this.btnProduct_24.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_24.TabIndex = 398;
            this.btnProduct_24.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_25
            // 
            this.btnProduct_25.AllowFocus = false;
            this.btnProduct_25.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_25.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_25.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_25.Appearance.Options.UseFont = true;
            this.btnProduct_25.Appearance.Options.UseForeColor = true;
            this.btnProduct_25.Appearance.Options.UseTextOptions = true;
            this.btnProduct_25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_25.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_25.Location = new System.Drawing.Point(406, 2);
            this.btnProduct_25.Name = "btnProduct_25";
            this.btnProduct_25.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_25.TabIndex = 368;
            this.btnProduct_25.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_26
            // 
            this.btnProduct_26.AllowFocus = false;
            this.btnProduct_26.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_26.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_26.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_26.Appearance.Options.UseFont = true;
            this.btnProduct_26.Appearance.Options.UseForeColor = true;
            this.btnProduct_26.Appearance.Options.UseTextOptions = true;
            this.btnProduct_26.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_26.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_26.Location = new System.Drawing.Point(406, 62);
            this.btnProduct_26.Name = "btnProduct_26";
            this.btnProduct_26.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_26.TabIndex = 375;
            this.btnProduct_26.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_27
            // 
            this.btnProduct_27.AllowFocus = false;
            this.btnProduct_27.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_27.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_27.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_27.Appearance.Options.UseFont = true;
            this.btnProduct_27.Appearance.Options.UseForeColor = true;
            this.btnProduct_27.Appearance.Options.UseTextOptions = true;
            this.btnProduct_27.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_27.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_27.Location = new System.Drawing.Point(406, 122);
            this.btnProduct_27.Name = "btnProduct_27";
            this.btnProduct_27.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_27.TabIndex = 382;
            this.btnProduct_27.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_28
            // 
            this.btnProduct_28.AllowFocus = false;
            this.btnProduct_28.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_28.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_28.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_28.Appearance.Options.UseFont = true;
            this.btnProduct_28.Appearance.Options.UseForeColor = true;
            this.btnProduct_28.Appearance.Options.UseTextOptions = true;
            this.btnProduct_28.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_28.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_28.Location = new System.Drawing.Point(406, 182);
            this.btnProduct_28.Name = "btnProduct_28";
            this.btnProduct_28.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_28.TabIndex = 389;
            this.btnProduct_28.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_29
            // 
            this.btnProduct_29.AllowFocus = false;
            this.btnProduct_29.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_29.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_29.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_29.Appearance.Options.UseFont = true;
            this.btnProduct_29.Appearance.Options.UseForeColor = true;
            this.btnProduct_29.Appearance.Options.UseTextOptions = true;
            this.btnProduct_29.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_29.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_29.Location = new System.Drawing.Point(406, 242);
            this.btnProduct_29.Name = "btnProduct_29";
            this.btnProduct_29.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_29.TabIndex = 396;
            this.btnProduct_29.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_30
            // 
            this.btnProduct_30.AllowFocus = false;
            this.btnProduct_30.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_30.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_30.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_30.Appearance.Options.UseFont = true;
            this.btnProduct_30.Appearance.Options.UseForeColor = true;
            this.btnProduct_30.Appearance.Options.UseTextOptions = true;
            this.btnProduct_30.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_30.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_30.Location = new System.Drawing.Point(406, 302);
            this.btnProduct_30.Name = "btnProduct_30";
            this.btnProduct_30.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_30.TabIndex = 403;
            this.btnProduct_30.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_31
            // 
            this.btnProduct_31.AllowFocus = false;
            this.btnProduct_31.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_31.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_31.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_31.Appearance.Options.UseFont = true;
            this.btnProduct_31.Appearance.Options.UseForeColor = true;
            this.btnProduct_31.Appearance.Options.UseTextOptions = true;
            this.btnProduct_31.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_31.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_31.Location = new System.Drawing.Point(507, 2);
            this.btnProduct_31.Name = "btnProduct_31";
            this.btnProduct_31.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_31.TabIndex = 360;
            this.btnProduct_31.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_32
            // 
            this.btnProduct_32.AllowFocus = false;
            this.btnProduct_32.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_32.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_32.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_32.Appearance.Options.UseFont = true;
            this.btnProduct_32.Appearance.Options.UseForeColor = true;
            this.btnProduct_32.Appearance.Options.UseTextOptions = true;
            this.btnProduct_32.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_32.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_32.Location = new System.Drawing.Point(507, 62);
            this.btnProduct_32.Name = "btnProduct_32";
            this.btnProduct_32.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_32.TabIndex = 369;
            this.btnProduct_32.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_33
            // 
            this.btnProduct_33.AllowFocus = false;
            this.btnProduct_33.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_33.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_33.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_33.Appearance.Options.UseFont = true;
            this.btnProduct_33.Appearance.Options.UseForeColor = true;
            this.btnProduct_33.Appearance.Options.UseTextOptions = true;
            this.btnProduct_33.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_33.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_33.Location = new System.Drawing.Point(507, 122);
            this.btnProduct_33.Name = "btnProduct_33";
            this.btnProduct_33.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_33.TabIndex = 376;
            this.btnProduct_33.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProduct_34
            // 
            this.btnProduct_34.AllowFocus = false;
            this.btnProduct_34.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProduct_34.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProduct_34.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProduct_34.Appearance.Options.UseFont = true;
            this.btnProduct_34.Appearance.Options.UseForeColor = true;
            this.btnProduct_34.Appearance.Options.UseTextOptions = true;
            this.btnProduct_34.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProduct_34.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProduct_34.Location = new System.Drawing.Point(507, 182);
            this.btnProduct_34.Name = "btnProduct_34";
            this.btnProduct_34.Size = new System.Drawing.Size(100, 60);
            this.btnProduct_34.TabIndex = 383;
            this.btnProduct_34.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnProductUp
            // 
            this.btnProductUp.AllowFocus = false;
            this.btnProductUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProductUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProductUp.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProductUp.Appearance.Options.UseFont = true;
            this.btnProductUp.Appearance.Options.UseForeColor = true;
            this.btnProductUp.Appearance.Options.UseTextOptions = true;
            this.btnProductUp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProductUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProductUp.Location = new System.Drawing.Point(507, 354);
            this.btnProductUp.Name = "btnProductUp";
            this.btnProductUp.Size = new System.Drawing.Size(100, 60);
            this.btnProductUp.TabIndex = 441;
            this.btnProductUp.Text = "上翻";
            this.btnProductUp.Click += new System.EventHandler(this.btnProductUp_Click);
            // 
            // btnProductDown
            // 
            this.btnProductDown.AllowFocus = false;
            this.btnProductDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnProductDown.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.btnProductDown.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnProductDown.Appearance.Options.UseFont = true;
            this.btnProductDown.Appearance.Options.UseForeColor = true;
            this.btnProductDown.Appearance.Options.UseTextOptions = true;
            this.btnProductDown.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnProductDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnProductDown.Location = new System.Drawing.Point(507, 414);
            this.btnProductDown.Name = "btnProductDown";
            this.btnProductDown.Size = new System.Drawing.Size(100, 60);
            this.btnProductDown.TabIndex = 442;
            this.btnProductDown.Text = "下翻";
            this.btnProductDown.Click += new System.EventHandler(this.btnProductDown_Click);
            // 
            // btncategory_0
            // 
            this.btncategory_0.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_0.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_0.Appearance.Options.UseBackColor = true;
            this.btncategory_0.Appearance.Options.UseBorderColor = true;
            this.btncategory_0.Appearance.Options.UseFont = true;
            this.btncategory_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btncategory_0.Location = new System.Drawing.Point(0, 0);
            this.btncategory_0.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_0.Name = "btncategory_0";
            this.btncategory_0.Size = new System.Drawing.Size(100, 60);
            this.btncategory_0.TabIndex = 442;
            this.btncategory_0.TabStop = false;
            // 
            // btncategory_1
            // 
            this.btncategory_1.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_1.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_1.Appearance.Options.UseBackColor = true;
            this.btncategory_1.Appearance.Options.UseBorderColor = true;
            this.btncategory_1.Appearance.Options.UseFont = true;
            this.btncategory_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btncategory_1.Location = new System.Drawing.Point(0, 60);
            this.btncategory_1.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_1.Name = "btncategory_1";
            this.btncategory_1.Size = new System.Drawing.Size(100, 60);
            this.btncategory_1.TabIndex = 444;
            this.btncategory_1.TabStop = false;
            // 
            // btncategory_2
            // 
            this.btncategory_2.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_2.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_2.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_2.Appearance.Options.UseBackColor = true;
            this.btncategory_2.Appearance.Options.UseBorderColor = true;
            this.btncategory_2.Appearance.Options.UseFont = true;
            this.btncategory_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btncategory_2.Location = new System.Drawing.Point(0, 120);
            this.btncategory_2.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_2.Name = "btncategory_2";
            this.btncategory_2.Size = new System.Drawing.Size(100, 60);
            this.btncategory_2.TabIndex = 443;
            this.btncategory_2.TabStop = false;
            // 
            // btncategory_3
            // 
            this.btncategory_3.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_3.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_3.Appearance.Options.UseBackColor = true;
            this.btncategory_3.Appearance.Options.UseBorderColor = true;
            this.btncategory_3.Appearance.Options.UseFont = true;
            this.btncategory_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btncategory_3.Location = new System.Drawing.Point(0, 180);
            this.btncategory_3.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_3.Name = "btncategory_3";
            this.btncategory_3.Size = new System.Drawing.Size(100, 60);
            this.btncategory_3.TabIndex = 445;
            this.btncategory_3.TabStop = false;
            // 
            // btnCategoryUp
            // 
            this.btnCategoryUp.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryUp.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btnCategoryUp.Appearance.Options.UseBackColor = true;
            this.btnCategoryUp.Appearance.Options.UseBorderColor = true;
            this.btnCategoryUp.Appearance.Options.UseFont = true;
            this.btnCategoryUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnCategoryUp.Location = new System.Drawing.Point(607, 352);
            this.btnCategoryUp.Margin = new System.Windows.Forms.Padding(0);
            this.btnCategoryUp.Name = "btnCategoryUp";
            this.btnCategoryUp.Size = new System.Drawing.Size(101, 62);
            this.btnCategoryUp.TabIndex = 439;
            this.btnCategoryUp.TabStop = false;
            this.btnCategoryUp.Text = "品类\r\n上翻";
            this.btnCategoryUp.Click += new System.EventHandler(this.btnCategoryUp_Click);
            // 
            // btnCategoryDown
            // 
            this.btnCategoryDown.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryDown.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryDown.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btnCategoryDown.Appearance.Options.UseBackColor = true;
            this.btnCategoryDown.Appearance.Options.UseBorderColor = true;
            this.btnCategoryDown.Appearance.Options.UseFont = true;
            this.btnCategoryDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnCategoryDown.Location = new System.Drawing.Point(607, 414);
            this.btnCategoryDown.Margin = new System.Windows.Forms.Padding(0);
            this.btnCategoryDown.Name = "btnCategoryDown";
            this.btnCategoryDown.Size = new System.Drawing.Size(101, 62);
            this.btnCategoryDown.TabIndex = 440;
            this.btnCategoryDown.TabStop = false;
            this.btnCategoryDown.Text = "品类\r\n下翻";
            this.btnCategoryDown.Click += new System.EventHandler(this.btnCategoryDown_Click);
            // 
            // gcData
            // 
            this.gcData.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcData.Location = new System.Drawing.Point(0, 478);
            this.gcData.MainView = this.gvData;
            this.gcData.Name = "gcData";
            this.gcData.Size = new System.Drawing.Size(340, 290);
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
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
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
            // gridColumn1
            // 
            this.gridColumn1.Caption = "商品名称";
            this.gridColumn1.FieldName = "PRODUCT_NAME";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Max, "BOX_ID", "合计:  {0}筐")});
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 145;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn2.Caption = "框号";
            this.gridColumn2.FieldName = "BOX_ID";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 3;
            this.gridColumn2.Width = 61;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn3.Caption = "袋/只数";
            this.gridColumn3.FieldName = "DELIVERY_QUANTITY";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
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
            this.gridColumn5.Caption = "重量";
            this.gridColumn5.DisplayFormat.FormatString = "n3";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn5.FieldName = "WEIGHT";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 4;
            this.gridColumn5.Width = 67;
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
            this.txtQuantity.Click += new System.EventHandler(this.quantity_Click);
            this.txtQuantity.EditValueChanged += new System.EventHandler(this.txtQuantity_EditValueChanged);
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
            // lblBoxDeviationMessage
            // 
            this.lblBoxDeviationMessage.Font = new System.Drawing.Font("宋体", 10F);
            this.lblBoxDeviationMessage.ForeColor = System.Drawing.Color.Red;
            this.lblBoxDeviationMessage.Location = new System.Drawing.Point(342, 722);
            this.lblBoxDeviationMessage.Name = "lblBoxDeviationMessage";
            this.lblBoxDeviationMessage.Size = new System.Drawing.Size(366, 44);
            this.lblBoxDeviationMessage.TabIndex = 430;
            // 
            // btnChoiceStore
            // 
            this.btnChoiceStore.AllowFocus = false;
            this.btnChoiceStore.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnChoiceStore.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnChoiceStore.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnChoiceStore.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnChoiceStore.Appearance.Options.UseBackColor = true;
            this.btnChoiceStore.Appearance.Options.UseBorderColor = true;
            this.btnChoiceStore.Appearance.Options.UseFont = true;
            this.btnChoiceStore.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChoiceStore.Location = new System.Drawing.Point(710, 54);
            this.btnChoiceStore.Name = "btnChoiceStore";
            this.btnChoiceStore.Size = new System.Drawing.Size(156, 48);
            this.btnChoiceStore.TabIndex = 347;
            this.btnChoiceStore.Text = "选择门店";
            this.btnChoiceStore.Click += new System.EventHandler(this.btnChoiceStore_Click);
            // 
            // btnChoiceDC
            // 
            this.btnChoiceDC.AllowFocus = false;
            this.btnChoiceDC.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnChoiceDC.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnChoiceDC.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btnChoiceDC.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnChoiceDC.Appearance.Options.UseBackColor = true;
            this.btnChoiceDC.Appearance.Options.UseBorderColor = true;
            this.btnChoiceDC.Appearance.Options.UseFont = true;
            this.btnChoiceDC.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChoiceDC.Location = new System.Drawing.Point(866, 54);
            this.btnChoiceDC.Name = "btnChoiceDC";
            this.btnChoiceDC.Size = new System.Drawing.Size(156, 48);
            this.btnChoiceDC.TabIndex = 348;
            this.btnChoiceDC.Text = "选择要货单";
            this.btnChoiceDC.Click += new System.EventHandler(this.btnChoiceDC_Click);
            // 
            // btnInvalid
            // 
            this.btnInvalid.AllowFocus = false;
            this.btnInvalid.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnInvalid.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnInvalid.Appearance.ForeColor = System.Drawing.Color.Red;
            this.btnInvalid.Appearance.Options.UseFont = true;
            this.btnInvalid.Appearance.Options.UseForeColor = true;
            this.btnInvalid.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnInvalid.Location = new System.Drawing.Point(710, 102);
            this.btnInvalid.Name = "btnInvalid";
            this.btnInvalid.Size = new System.Drawing.Size(156, 48);
            this.btnInvalid.TabIndex = 349;
            this.btnInvalid.Text = "作废要货单";
            this.btnInvalid.Click += new System.EventHandler(this.btnInvalid_Click);
            // 
            // btnChoiceFacility
            // 
            this.btnChoiceFacility.AllowFocus = false;
            this.btnChoiceFacility.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnChoiceFacility.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnChoiceFacility.Appearance.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnChoiceFacility.Appearance.Options.UseFont = true;
            this.btnChoiceFacility.Appearance.Options.UseForeColor = true;
            this.btnChoiceFacility.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChoiceFacility.Location = new System.Drawing.Point(866, 102);
            this.btnChoiceFacility.Name = "btnChoiceFacility";
            this.btnChoiceFacility.Size = new System.Drawing.Size(156, 48);
            this.btnChoiceFacility.TabIndex = 431;
            this.btnChoiceFacility.Text = "清零";
            this.btnChoiceFacility.Click += new System.EventHandler(this.btnChoiceFacility_Click);
            // 
            // btnTare
            // 
            this.btnTare.AllowFocus = false;
            this.btnTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnTare.Appearance.Options.UseFont = true;
            this.btnTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnTare.Location = new System.Drawing.Point(710, 150);
            this.btnTare.Name = "btnTare";
            this.btnTare.Size = new System.Drawing.Size(156, 48);
            this.btnTare.TabIndex = 316;
            this.btnTare.Text = "去皮";
            this.btnTare.Click += new System.EventHandler(this.btnTare_Click);
            // 
            // btnClearTare
            // 
            this.btnClearTare.AllowFocus = false;
            this.btnClearTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClearTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnClearTare.Appearance.Options.UseFont = true;
            this.btnClearTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnClearTare.Location = new System.Drawing.Point(866, 150);
            this.btnClearTare.Name = "btnClearTare";
            this.btnClearTare.Size = new System.Drawing.Size(156, 48);
            this.btnClearTare.TabIndex = 310;
            this.btnClearTare.Text = "清皮";
            this.btnClearTare.Click += new System.EventHandler(this.btnClearTare_Click);
            // 
            // btnFixedTare
            // 
            this.btnFixedTare.AllowFocus = false;
            this.btnFixedTare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFixedTare.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnFixedTare.Appearance.Options.UseFont = true;
            this.btnFixedTare.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnFixedTare.Location = new System.Drawing.Point(710, 198);
            this.btnFixedTare.Name = "btnFixedTare";
            this.btnFixedTare.Size = new System.Drawing.Size(156, 48);
            this.btnFixedTare.TabIndex = 315;
            this.btnFixedTare.Text = "固定去皮";
            this.btnFixedTare.Click += new System.EventHandler(this.btnFixedTare_Click);
            // 
            // btnWeight
            // 
            this.btnWeight.AllowFocus = false;
            this.btnWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWeight.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnWeight.Appearance.Options.UseFont = true;
            this.btnWeight.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnWeight.Location = new System.Drawing.Point(866, 198);
            this.btnWeight.Name = "btnWeight";
            this.btnWeight.Size = new System.Drawing.Size(156, 48);
            this.btnWeight.TabIndex = 340;
            this.btnWeight.Text = "整框称重";
            this.btnWeight.Click += new System.EventHandler(this.btnWeight_Click);
            // 
            // btnChoiceProductDelete
            // 
            this.btnChoiceProductDelete.AllowFocus = false;
            this.btnChoiceProductDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnChoiceProductDelete.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnChoiceProductDelete.Appearance.Options.UseFont = true;
            this.btnChoiceProductDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnChoiceProductDelete.Location = new System.Drawing.Point(710, 246);
            this.btnChoiceProductDelete.Name = "btnChoiceProductDelete";
            this.btnChoiceProductDelete.Size = new System.Drawing.Size(156, 48);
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
            this.btnDeleteAllProduct.Location = new System.Drawing.Point(866, 246);
            this.btnDeleteAllProduct.Name = "btnDeleteAllProduct";
            this.btnDeleteAllProduct.Size = new System.Drawing.Size(156, 48);
            this.btnDeleteAllProduct.TabIndex = 311;
            this.btnDeleteAllProduct.Text = "删除全部";
            this.btnDeleteAllProduct.Click += new System.EventHandler(this.btnDeleteAllProduct_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.AllowFocus = false;
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPrint.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnPrint.Appearance.Options.UseFont = true;
            this.btnPrint.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnPrint.Location = new System.Drawing.Point(710, 294);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(156, 48);
            this.btnPrint.TabIndex = 313;
            this.btnPrint.Text = "重打上笔";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.AllowFocus = false;
            this.simpleButton1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.simpleButton1.Location = new System.Drawing.Point(866, 294);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(156, 48);
            this.simpleButton1.TabIndex = 432;
            this.simpleButton1.Text = "打印店名";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btnDeliveryPUp
            // 
            this.btnDeliveryPUp.AllowFocus = false;
            this.btnDeliveryPUp.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDeliveryPUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDeliveryPUp.Appearance.Options.UseFont = true;
            this.btnDeliveryPUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnDeliveryPUp.Location = new System.Drawing.Point(710, 342);
            this.btnDeliveryPUp.Name = "btnDeliveryPUp";
            this.btnDeliveryPUp.Size = new System.Drawing.Size(156, 48);
            this.btnDeliveryPUp.TabIndex = 427;
            this.btnDeliveryPUp.Text = "上翻";
            this.btnDeliveryPUp.Click += new System.EventHandler(this.btnDeliveryPUp_Click);
            // 
            // btnDeliveryPDown
            // 
            this.btnDeliveryPDown.AllowFocus = false;
            this.btnDeliveryPDown.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDeliveryPDown.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDeliveryPDown.Appearance.Options.UseFont = true;
            this.btnDeliveryPDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnDeliveryPDown.Location = new System.Drawing.Point(866, 342);
            this.btnDeliveryPDown.Name = "btnDeliveryPDown";
            this.btnDeliveryPDown.Size = new System.Drawing.Size(156, 48);
            this.btnDeliveryPDown.TabIndex = 428;
            this.btnDeliveryPDown.Text = "下翻";
            this.btnDeliveryPDown.Click += new System.EventHandler(this.btnDeliveryPDown_Click);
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
            this.btnComplete.Location = new System.Drawing.Point(710, 390);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new System.Drawing.Size(156, 48);
            this.btnComplete.TabIndex = 309;
            this.btnComplete.Text = "单店完成";
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // cbCarryBox
            // 
            this.cbCarryBox.AutoSize = true;
            this.cbCarryBox.Checked = true;
            this.cbCarryBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCarryBox.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold);
            this.cbCarryBox.Location = new System.Drawing.Point(883, 400);
            this.cbCarryBox.Name = "cbCarryBox";
            this.cbCarryBox.Size = new System.Drawing.Size(129, 28);
            this.cbCarryBox.TabIndex = 345;
            this.cbCarryBox.Text = "带框配送";
            this.cbCarryBox.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMessage.ForeColor = System.Drawing.Color.Salmon;
            this.lblMessage.Location = new System.Drawing.Point(712, 445);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 16);
            this.lblMessage.TabIndex = 359;
            // 
            // btn_7
            // 
            this.btn_7.AllowFocus = false;
            this.btn_7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_7.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_7.Appearance.Options.UseFont = true;
            this.btn_7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_7.Location = new System.Drawing.Point(711, 468);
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
            this.btn_8.Location = new System.Drawing.Point(788, 468);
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
            this.btn_9.Location = new System.Drawing.Point(867, 468);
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
            this.btnClear.Location = new System.Drawing.Point(945, 468);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(78, 65);
            this.btnClear.TabIndex = 132;
            this.btnClear.Text = "清空";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btn_4
            // 
            this.btn_4.AllowFocus = false;
            this.btn_4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_4.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_4.Appearance.Options.UseFont = true;
            this.btn_4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_4.Location = new System.Drawing.Point(711, 533);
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
            this.btn_5.Location = new System.Drawing.Point(788, 533);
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
            this.btn_6.Location = new System.Drawing.Point(867, 533);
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
            this.btnBack.Location = new System.Drawing.Point(945, 533);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(78, 65);
            this.btnBack.TabIndex = 178;
            this.btnBack.Text = "退格";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btn_1
            // 
            this.btn_1.AllowFocus = false;
            this.btn_1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_1.Appearance.Options.UseFont = true;
            this.btn_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_1.Location = new System.Drawing.Point(711, 598);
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
            this.btn2.Location = new System.Drawing.Point(788, 598);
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
            this.btn_3.Location = new System.Drawing.Point(867, 598);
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
            this.btnConfirm.Location = new System.Drawing.Point(945, 598);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(78, 129);
            this.btnConfirm.TabIndex = 182;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btn_0
            // 
            this.btn_0.AllowFocus = false;
            this.btn_0.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btn_0.Appearance.Options.UseFont = true;
            this.btn_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btn_0.Location = new System.Drawing.Point(711, 663);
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
            this.btn_00.Location = new System.Drawing.Point(788, 663);
            this.btn_00.Name = "btn_00";
            this.btn_00.Size = new System.Drawing.Size(78, 65);
            this.btn_00.TabIndex = 188;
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
            this.simpleButton15.Location = new System.Drawing.Point(867, 663);
            this.simpleButton15.Name = "simpleButton15";
            this.simpleButton15.Size = new System.Drawing.Size(78, 65);
            this.simpleButton15.TabIndex = 187;
            this.simpleButton15.Text = ".";
            this.simpleButton15.Click += new System.EventHandler(this.number_Click);
            // 
            // ManualDelivery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ManualDelivery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "门店管理系统";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ManualDelivery_FormClosed);
            this.Load += new System.EventHandler(this.ManualDelivery_Load);
            this.Shown += new System.EventHandler(this.ManualDelivery_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ManualDelivery_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeliveryQuantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel_productList.ResumeLayout(false);
            this.panel_productList.PerformLayout();
            this.panel_category.ResumeLayout(false);
            this.panel_category.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panelProduct.ResumeLayout(false);
            this.panelProduct.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
