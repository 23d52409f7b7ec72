namespace ManualDistribute
{
    partial class OnLineProductChoice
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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel_category = new System.Windows.Forms.Panel();
            this.lblProductName = new System.Windows.Forms.Label();
            this.btnProductDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnProductUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.panel_productList = new System.Windows.Forms.Panel();
            this.btnProduct_30 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_6 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_12 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_18 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_24 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_29 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_5 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_11 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_17 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_23 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_28 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_4 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_10 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_16 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_22 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_34 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_27 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_9 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_15 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_21 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_33 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_26 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_8 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_14 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_20 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_32 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_25 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_7 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_13 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_19 = new DevExpress.XtraEditors.SimpleButton();
            this.btnProduct_31 = new DevExpress.XtraEditors.SimpleButton();
            this.btncategory_3 = new PosCommons.UI.SoundButton();
            this.btncategory_1 = new PosCommons.UI.SoundButton();
            this.btncategory_2 = new PosCommons.UI.SoundButton();
            this.btncategory_0 = new PosCommons.UI.SoundButton();
            this.btnCategoryUp = new PosCommons.UI.SoundButton();
            this.btnCategoryDown = new PosCommons.UI.SoundButton();
            this.panel1.SuspendLayout();
            this.panel_category.SuspendLayout();
            this.panel_productList.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.simpleButton2);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.panel_category);
            this.panel1.Controls.Add(this.lblProductName);
            this.panel1.Controls.Add(this.btnProductDown);
            this.panel1.Controls.Add(this.btnProductUp);
            this.panel1.Controls.Add(this.btnCategoryUp);
            this.panel1.Controls.Add(this.btnCategoryDown);
            this.panel1.Controls.Add(this.btnReturn);
            this.panel1.Controls.Add(this.panel_productList);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(714, 492);
            this.panel1.TabIndex = 0;
            // 
            // simpleButton2
            // 
            this.simpleButton2.AllowFocus = false;
            this.simpleButton2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.simpleButton2.Appearance.BackColor = System.Drawing.SystemColors.HotTrack;
            this.simpleButton2.Appearance.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.simpleButton2.Appearance.ForeColor = System.Drawing.Color.White;
            this.simpleButton2.Appearance.Options.UseBackColor = true;
            this.simpleButton2.Appearance.Options.UseFont = true;
            this.simpleButton2.Appearance.Options.UseForeColor = true;
            this.simpleButton2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.simpleButton2.Location = new System.Drawing.Point(393, 17);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(100, 35);
            this.simpleButton2.TabIndex = 445;
            this.simpleButton2.Text = "清空";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(160, 17);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(208, 35);
            this.textBox1.TabIndex = 443;
            this.textBox1.Click += new System.EventHandler(this.textBox1_Click);
            // 
            // panel_category
            // 
            this.panel_category.Controls.Add(this.btncategory_3);
            this.panel_category.Controls.Add(this.btncategory_1);
            this.panel_category.Controls.Add(this.btncategory_2);
            this.panel_category.Controls.Add(this.btncategory_0);
            this.panel_category.Location = new System.Drawing.Point(610, 68);
            this.panel_category.Name = "panel_category";
            this.panel_category.Size = new System.Drawing.Size(101, 280);
            this.panel_category.TabIndex = 434;
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new System.Drawing.Font("宋体", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProductName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblProductName.Location = new System.Drawing.Point(4, 19);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(153, 30);
            this.lblProductName.TabIndex = 431;
            this.lblProductName.Text = "商品选择:";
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
            this.btnProductDown.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProductDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProductDown.Location = new System.Drawing.Point(509, 419);
            this.btnProductDown.Name = "btnProductDown";
            this.btnProductDown.Size = new System.Drawing.Size(100, 70);
            this.btnProductDown.TabIndex = 442;
            this.btnProductDown.Text = "下翻";
            this.btnProductDown.Click += new System.EventHandler(this.btnProductDown_Click);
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
            this.btnProductUp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProductUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProductUp.Location = new System.Drawing.Point(509, 348);
            this.btnProductUp.Name = "btnProductUp";
            this.btnProductUp.Size = new System.Drawing.Size(100, 70);
            this.btnProductUp.TabIndex = 441;
            this.btnProductUp.Text = "上翻";
            this.btnProductUp.Click += new System.EventHandler(this.btnProductUp_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.AllowFocus = false;
            this.btnReturn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnReturn.Appearance.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnReturn.Location = new System.Drawing.Point(610, 10);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(101, 49);
            this.btnReturn.TabIndex = 430;
            this.btnReturn.Text = "退出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // panel_productList
            // 
            this.panel_productList.Controls.Add(this.btnProduct_30);
            this.panel_productList.Controls.Add(this.btnProduct_6);
            this.panel_productList.Controls.Add(this.btnProduct_12);
            this.panel_productList.Controls.Add(this.btnProduct_18);
            this.panel_productList.Controls.Add(this.btnProduct_24);
            this.panel_productList.Controls.Add(this.btnProduct_29);
            this.panel_productList.Controls.Add(this.btnProduct_5);
            this.panel_productList.Controls.Add(this.btnProduct_11);
            this.panel_productList.Controls.Add(this.btnProduct_17);
            this.panel_productList.Controls.Add(this.btnProduct_23);
            this.panel_productList.Controls.Add(this.btnProduct_28);
            this.panel_productList.Controls.Add(this.btnProduct_4);
            this.panel_productList.Controls.Add(this.btnProduct_10);
            this.panel_productList.Controls.Add(this.btnProduct_16);
            this.panel_productList.Controls.Add(this.btnProduct_22);
            this.panel_productList.Controls.Add(this.btnProduct_34);
            this.panel_productList.Controls.Add(this.btnProduct_27);
            this.panel_productList.Controls.Add(this.btnProduct_3);
            this.panel_productList.Controls.Add(this.btnProduct_9);
            this.panel_productList.Controls.Add(this.btnProduct_15);
            this.panel_productList.Controls.Add(this.btnProduct_21);
            this.panel_productList.Controls.Add(this.btnProduct_33);
            this.panel_productList.Controls.Add(this.btnProduct_26);
            this.panel_productList.Controls.Add(this.btnProduct_2);
            this.panel_productList.Controls.Add(this.btnProduct_8);
            this.panel_productList.Controls.Add(this.btnProduct_14);
            this.panel_productList.Controls.Add(this.btnProduct_20);
            this.panel_productList.Controls.Add(this.btnProduct_32);
            this.panel_productList.Controls.Add(this.btnProduct_25);
            this.panel_productList.Controls.Add(this.btnProduct_1);
            this.panel_productList.Controls.Add(this.btnProduct_7);
            this.panel_productList.Controls.Add(this.btnProduct_13);
            this.panel_productList.Controls.Add(this.btnProduct_19);
            this.panel_productList.Controls.Add(this.btnProduct_31);
            this.panel_productList.Location = new System.Drawing.Point(2, 66);
            this.panel_productList.Name = "panel_productList";
            this.panel_productList.Size = new System.Drawing.Size(607, 424);
            this.panel_productList.TabIndex = 419;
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
            this.btnProduct_30.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_30.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_30.Location = new System.Drawing.Point(406, 352);
            this.btnProduct_30.Name = "btnProduct_30";
            this.btnProduct_30.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_30.TabIndex = 403;
            this.btnProduct_30.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_6.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_6.Location = new System.Drawing.Point(2, 352);
            this.btnProduct_6.Name = "btnProduct_6";
            this.btnProduct_6.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_6.TabIndex = 401;
            this.btnProduct_6.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_12.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_12.Location = new System.Drawing.Point(103, 352);
            this.btnProduct_12.Name = "btnProduct_12";
            this.btnProduct_12.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_12.TabIndex = 400;
            this.btnProduct_12.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_18.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_18.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_18.Location = new System.Drawing.Point(204, 352);
            this.btnProduct_18.Name = "btnProduct_18";
            this.btnProduct_18.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_18.TabIndex = 399;
            this.btnProduct_18.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_24.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_24.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_24.Location = new System.Drawing.Point(305, 352);
            this.btnProduct_24.Name = "btnProduct_24";
            this.btnProduct_24.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_24.TabIndex = 398;
            this.btnProduct_24.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_29.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_29.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_29.Location = new System.Drawing.Point(406, 282);
            this.btnProduct_29.Name = "btnProduct_29";
            this.btnProduct_29.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_29.TabIndex = 396;
            this.btnProduct_29.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_5.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_5.Location = new System.Drawing.Point(2, 282);
            this.btnProduct_5.Name = "btnProduct_5";
            this.btnProduct_5.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_5.TabIndex = 394;
            this.btnProduct_5.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_11.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_11.Location = new System.Drawing.Point(103, 282);
            this.btnProduct_11.Name = "btnProduct_11";
            this.btnProduct_11.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_11.TabIndex = 393;
            this.btnProduct_11.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_17.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_17.Location = new System.Drawing.Point(204, 282);
            this.btnProduct_17.Name = "btnProduct_17";
            this.btnProduct_17.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_17.TabIndex = 392;
            this.btnProduct_17.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_23.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_23.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_23.Location = new System.Drawing.Point(305, 282);
            this.btnProduct_23.Name = "btnProduct_23";
            this.btnProduct_23.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_23.TabIndex = 391;
            this.btnProduct_23.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_28.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_28.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_28.Location = new System.Drawing.Point(406, 212);
            this.btnProduct_28.Name = "btnProduct_28";
            this.btnProduct_28.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_28.TabIndex = 389;
            this.btnProduct_28.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_4.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_4.Location = new System.Drawing.Point(2, 212);
            this.btnProduct_4.Name = "btnProduct_4";
            this.btnProduct_4.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_4.TabIndex = 387;
            this.btnProduct_4.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_10.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_10.Location = new System.Drawing.Point(103, 212);
            this.btnProduct_10.Name = "btnProduct_10";
            this.btnProduct_10.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_10.TabIndex = 386;
            this.btnProduct_10.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_16.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_16.Location = new System.Drawing.Point(204, 212);
            this.btnProduct_16.Name = "btnProduct_16";
            this.btnProduct_16.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_16.TabIndex = 385;
            this.btnProduct_16.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_22.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_22.Location = new System.Drawing.Point(305, 212);
            this.btnProduct_22.Name = "btnProduct_22";
            this.btnProduct_22.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_22.TabIndex = 384;
            this.btnProduct_22.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_34.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_34.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_34.Location = new System.Drawing.Point(507, 212);
            this.btnProduct_34.Name = "btnProduct_34";
            this.btnProduct_34.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_34.TabIndex = 383;
            this.btnProduct_34.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_27.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_27.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_27.Location = new System.Drawing.Point(406, 142);
            this.btnProduct_27.Name = "btnProduct_27";
            this.btnProduct_27.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_27.TabIndex = 382;
            this.btnProduct_27.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_3.Location = new System.Drawing.Point(2, 142);
            this.btnProduct_3.Name = "btnProduct_3";
            this.btnProduct_3.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_3.TabIndex = 380;
            this.btnProduct_3.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_9.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_9.Location = new System.Drawing.Point(103, 142);
            this.btnProduct_9.Name = "btnProduct_9";
            this.btnProduct_9.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_9.TabIndex = 379;
            this.btnProduct_9.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_15.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_15.Location = new System.Drawing.Point(204, 142);
            this.btnProduct_15.Name = "btnProduct_15";
            this.btnProduct_15.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_15.TabIndex = 378;
            this.btnProduct_15.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_21.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_21.Location = new System.Drawing.Point(305, 142);
            this.btnProduct_21.Name = "btnProduct_21";
            this.btnProduct_21.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_21.TabIndex = 377;
            this.btnProduct_21.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_33.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_33.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_33.Location = new System.Drawing.Point(507, 142);
            this.btnProduct_33.Name = "btnProduct_33";
            this.btnProduct_33.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_33.TabIndex = 376;
            this.btnProduct_33.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_26.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_26.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_26.Location = new System.Drawing.Point(406, 72);
            this.btnProduct_26.Name = "btnProduct_26";
            this.btnProduct_26.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_26.TabIndex = 375;
            this.btnProduct_26.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_2.Location = new System.Drawing.Point(2, 72);
            this.btnProduct_2.Name = "btnProduct_2";
            this.btnProduct_2.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_2.TabIndex = 373;
            this.btnProduct_2.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_8.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_8.Location = new System.Drawing.Point(103, 72);
            this.btnProduct_8.Name = "btnProduct_8";
            this.btnProduct_8.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_8.TabIndex = 372;
            this.btnProduct_8.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_14.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_14.Location = new System.Drawing.Point(204, 72);
            this.btnProduct_14.Name = "btnProduct_14";
            this.btnProduct_14.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_14.TabIndex = 371;
            this.btnProduct_14.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_20.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_20.Location = new System.Drawing.Point(305, 72);
            this.btnProduct_20.Name = "btnProduct_20";
            this.btnProduct_20.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_20.TabIndex = 370;
            this.btnProduct_20.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_32.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_32.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_32.Location = new System.Drawing.Point(507, 72);
            this.btnProduct_32.Name = "btnProduct_32";
            this.btnProduct_32.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_32.TabIndex = 369;
            this.btnProduct_32.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_25.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_25.Location = new System.Drawing.Point(406, 2);
            this.btnProduct_25.Name = "btnProduct_25";
            this.btnProduct_25.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_25.TabIndex = 368;
            this.btnProduct_25.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_1.Location = new System.Drawing.Point(2, 2);
            this.btnProduct_1.Name = "btnProduct_1";
            this.btnProduct_1.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_1.TabIndex = 364;
            this.btnProduct_1.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_7.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_7.Location = new System.Drawing.Point(103, 2);
            this.btnProduct_7.Name = "btnProduct_7";
            this.btnProduct_7.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_7.TabIndex = 363;
            this.btnProduct_7.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_13.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_13.Location = new System.Drawing.Point(204, 2);
            this.btnProduct_13.Name = "btnProduct_13";
            this.btnProduct_13.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_13.TabIndex = 362;
            this.btnProduct_13.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_19.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_19.Location = new System.Drawing.Point(305, 2);
            this.btnProduct_19.Name = "btnProduct_19";
            this.btnProduct_19.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_19.TabIndex = 361;
            this.btnProduct_19.Click += new System.EventHandler(this.btnProduct_Click);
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
            this.btnProduct_31.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnProduct_31.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnProduct_31.Location = new System.Drawing.Point(507, 2);
            this.btnProduct_31.Name = "btnProduct_31";
            this.btnProduct_31.Size = new System.Drawing.Size(100, 70);
            this.btnProduct_31.TabIndex = 360;
            this.btnProduct_31.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btncategory_3
            // 
            this.btncategory_3.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_3.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_3.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_3.Appearance.Options.UseBackColor = true;
            this.btncategory_3.Appearance.Options.UseBorderColor = true;
            this.btncategory_3.Appearance.Options.UseFont = true;
            this.btncategory_3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btncategory_3.Location = new System.Drawing.Point(0, 210);
            this.btncategory_3.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_3.Name = "btncategory_3";
            this.btncategory_3.Size = new System.Drawing.Size(100, 70);
            this.btncategory_3.TabIndex = 445;
            this.btncategory_3.TabStop = false;
            // 
            // btncategory_1
            // 
            this.btncategory_1.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_1.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_1.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_1.Appearance.Options.UseBackColor = true;
            this.btncategory_1.Appearance.Options.UseBorderColor = true;
            this.btncategory_1.Appearance.Options.UseFont = true;
            this.btncategory_1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btncategory_1.Location = new System.Drawing.Point(0, 70);
            this.btncategory_1.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_1.Name = "btncategory_1";
            this.btncategory_1.Size = new System.Drawing.Size(100, 70);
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
            this.btncategory_2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btncategory_2.Location = new System.Drawing.Point(0, 140);
            this.btncategory_2.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_2.Name = "btncategory_2";
            this.btncategory_2.Size = new System.Drawing.Size(100, 70);
            this.btncategory_2.TabIndex = 443;
            this.btncategory_2.TabStop = false;
            // 
            // btncategory_0
            // 
            this.btncategory_0.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_0.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btncategory_0.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btncategory_0.Appearance.Options.UseBackColor = true;
            this.btncategory_0.Appearance.Options.UseBorderColor = true;
            this.btncategory_0.Appearance.Options.UseFont = true;
            this.btncategory_0.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btncategory_0.Location = new System.Drawing.Point(0, 0);
            this.btncategory_0.Margin = new System.Windows.Forms.Padding(0);
            this.btncategory_0.Name = "btncategory_0";
            this.btncategory_0.Size = new System.Drawing.Size(100, 70);
            this.btncategory_0.TabIndex = 442;
            this.btncategory_0.TabStop = false;
            // 
            // btnCategoryUp
            // 
            this.btnCategoryUp.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryUp.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btnCategoryUp.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.btnCategoryUp.Appearance.Options.UseBackColor = true;
            this.btnCategoryUp.Appearance.Options.UseBorderColor = true;
            this.btnCategoryUp.Appearance.Options.UseFont = true;
            this.btnCategoryUp.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnCategoryUp.Location = new System.Drawing.Point(610, 348);
            this.btnCategoryUp.Margin = new System.Windows.Forms.Padding(0);
            this.btnCategoryUp.Name = "btnCategoryUp";
            this.btnCategoryUp.Size = new System.Drawing.Size(101, 70);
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
            this.btnCategoryDown.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.btnCategoryDown.Location = new System.Drawing.Point(610, 418);
            this.btnCategoryDown.Margin = new System.Windows.Forms.Padding(0);
            this.btnCategoryDown.Name = "btnCategoryDown";
            this.btnCategoryDown.Size = new System.Drawing.Size(101, 70);
            this.btnCategoryDown.TabIndex = 440;
            this.btnCategoryDown.TabStop = false;
            this.btnCategoryDown.Text = "品类\r\n下翻";
            this.btnCategoryDown.Click += new System.EventHandler(this.btnCategoryDown_Click);
            // 
            // OnLineProductChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(714, 492);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OnLineProductChoice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProductChoice";
            this.Load += new System.EventHandler(this.ProductChoice_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_category.ResumeLayout(false);
            this.panel_productList.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_productList;
        private DevExpress.XtraEditors.SimpleButton btnProduct_30;
        private DevExpress.XtraEditors.SimpleButton btnProduct_6;
        private DevExpress.XtraEditors.SimpleButton btnProduct_12;
        private DevExpress.XtraEditors.SimpleButton btnProduct_18;
        private DevExpress.XtraEditors.SimpleButton btnProduct_24;
        private DevExpress.XtraEditors.SimpleButton btnProduct_29;
        private DevExpress.XtraEditors.SimpleButton btnProduct_5;
        private DevExpress.XtraEditors.SimpleButton btnProduct_11;
        private DevExpress.XtraEditors.SimpleButton btnProduct_17;
        private DevExpress.XtraEditors.SimpleButton btnProduct_23;
        private DevExpress.XtraEditors.SimpleButton btnProduct_28;
        private DevExpress.XtraEditors.SimpleButton btnProduct_4;
        private DevExpress.XtraEditors.SimpleButton btnProduct_10;
        private DevExpress.XtraEditors.SimpleButton btnProduct_16;
        private DevExpress.XtraEditors.SimpleButton btnProduct_22;
        private DevExpress.XtraEditors.SimpleButton btnProduct_34;
        private DevExpress.XtraEditors.SimpleButton btnProduct_27;
        private DevExpress.XtraEditors.SimpleButton btnProduct_3;
        private DevExpress.XtraEditors.SimpleButton btnProduct_9;
        private DevExpress.XtraEditors.SimpleButton btnProduct_15;
        private DevExpress.XtraEditors.SimpleButton btnProduct_21;
        private DevExpress.XtraEditors.SimpleButton btnProduct_33;
        private DevExpress.XtraEditors.SimpleButton btnProduct_26;
        private DevExpress.XtraEditors.SimpleButton btnProduct_2;
        private DevExpress.XtraEditors.SimpleButton btnProduct_8;
        private DevExpress.XtraEditors.SimpleButton btnProduct_14;
        private DevExpress.XtraEditors.SimpleButton btnProduct_20;
        private DevExpress.XtraEditors.SimpleButton btnProduct_32;
        private DevExpress.XtraEditors.SimpleButton btnProduct_25;
        private DevExpress.XtraEditors.SimpleButton btnProduct_1;
        private DevExpress.XtraEditors.SimpleButton btnProduct_7;
        private DevExpress.XtraEditors.SimpleButton btnProduct_13;
        private DevExpress.XtraEditors.SimpleButton btnProduct_19;
        private DevExpress.XtraEditors.SimpleButton btnProduct_31;
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private DevExpress.XtraEditors.SimpleButton btnProductDown;
        private DevExpress.XtraEditors.SimpleButton btnProductUp;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Panel panel_category;
        private PosCommons.UI.SoundButton btncategory_3;
        private PosCommons.UI.SoundButton btncategory_1;
        private PosCommons.UI.SoundButton btncategory_2;
        private PosCommons.UI.SoundButton btncategory_0;
        private PosCommons.UI.SoundButton btnCategoryUp;
        private PosCommons.UI.SoundButton btnCategoryDown;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private System.Windows.Forms.TextBox textBox1;
    }
}
