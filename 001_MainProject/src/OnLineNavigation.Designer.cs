namespace MainProject
{
    partial class OnLineNavigation
    {
        private DevExpress.XtraEditors.SimpleButton btnReturn;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnAutoDelivery;
        private DevExpress.XtraEditors.SimpleButton btnManualDelivery;
        private System.Windows.Forms.Label label_pos_version;
        private System.Windows.Forms.Label label_time;
        private System.Windows.Forms.Label lable_storeID;
        private System.Windows.Forms.Label label_userName;
        private System.Windows.Forms.Label label_scaleNumber;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraSplashScreen.SplashScreenManager ssm;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnLineNavigation));
            this.btnReturn = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label_scaleNumber = new System.Windows.Forms.Label();
            this.label_time = new System.Windows.Forms.Label();
            this.lable_storeID = new System.Windows.Forms.Label();
            this.label_userName = new System.Windows.Forms.Label();
            this.label_pos_version = new System.Windows.Forms.Label();
            this.btnAutoDelivery = new DevExpress.XtraEditors.SimpleButton();
            this.btnManualDelivery = new DevExpress.XtraEditors.SimpleButton();
            this.ssm = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(WForm), true, true);
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReturn
            // 
            this.btnReturn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnReturn.Appearance.BackColor = System.Drawing.Color.FromArgb(113, 7, 191);
            this.btnReturn.Appearance.BorderColor = System.Drawing.Color.FromArgb(113, 7, 191);
            this.btnReturn.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnReturn.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnReturn.Appearance.Options.UseBackColor = true;
            this.btnReturn.Appearance.Options.UseBorderColor = true;
            this.btnReturn.Appearance.Options.UseFont = true;
            this.btnReturn.Appearance.Options.UseForeColor = true;
            this.btnReturn.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnReturn.Location = new System.Drawing.Point(865, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(159, 73);
            this.btnReturn.TabIndex = 122;
            this.btnReturn.Text = "退    出";
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.HotTrack;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label_scaleNumber);
            this.panel1.Controls.Add(this.label_time);
            this.panel1.Controls.Add(this.lable_storeID);
            this.panel1.Controls.Add(this.label_userName);
            this.panel1.Controls.Add(this.label_pos_version);
            this.panel1.Controls.Add(this.btnReturn);
            this.panel1.Controls.Add(this.btnAutoDelivery);
            this.panel1.Controls.Add(this.btnManualDelivery);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1024, 712);
            this.panel1.TabIndex = 119;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(180, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 30);
            this.label2.TabIndex = 134;
            this.label2.Text = "80热敏纸";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 30);
            this.label1.TabIndex = 133;
            this.label1.Text = "当前打印纸张为：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_scaleNumber
            // 
            this.label_scaleNumber.BackColor = System.Drawing.Color.Transparent;
            this.label_scaleNumber.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label_scaleNumber.ForeColor = System.Drawing.Color.White;
            this.label_scaleNumber.Location = new System.Drawing.Point(753, 23);
            this.label_scaleNumber.Margin = new System.Windows.Forms.Padding(0);
            this.label_scaleNumber.Name = "label_scaleNumber";
            this.label_scaleNumber.Size = new System.Drawing.Size(93, 30);
            this.label_scaleNumber.TabIndex = 129;
            this.label_scaleNumber.Text = "秤号";
            this.label_scaleNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_time
            // 
            this.label_time.BackColor = System.Drawing.Color.Transparent;
            this.label_time.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label_time.ForeColor = System.Drawing.Color.White;
            this.label_time.Location = new System.Drawing.Point(12, 626);
            this.label_time.Name = "label_time";
            this.label_time.Size = new System.Drawing.Size(428, 42);
            this.label_time.TabIndex = 128;
            this.label_time.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lable_storeID
            // 
            this.lable_storeID.BackColor = System.Drawing.Color.Transparent;
            this.lable_storeID.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.lable_storeID.ForeColor = System.Drawing.Color.White;
            this.lable_storeID.Location = new System.Drawing.Point(460, 23);
            this.lable_storeID.Margin = new System.Windows.Forms.Padding(0);
            this.lable_storeID.Name = "lable_storeID";
            this.lable_storeID.Size = new System.Drawing.Size(293, 30);
            this.lable_storeID.TabIndex = 127;
            this.lable_storeID.Text = "登录ID加配送中心";
            this.lable_storeID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_userName
            // 
            this.label_userName.BackColor = System.Drawing.Color.Transparent;
            this.label_userName.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label_userName.ForeColor = System.Drawing.Color.White;
            this.label_userName.Location = new System.Drawing.Point(462, 65);
            this.label_userName.Name = "label_userName";
            this.label_userName.Size = new System.Drawing.Size(291, 30);
            this.label_userName.TabIndex = 126;
            this.label_userName.Text = "登录名";
            this.label_userName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_pos_version
            // 
            this.label_pos_version.BackColor = System.Drawing.Color.Transparent;
            this.label_pos_version.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.label_pos_version.ForeColor = System.Drawing.Color.White;
            this.label_pos_version.Location = new System.Drawing.Point(753, 65);
            this.label_pos_version.Name = "label_pos_version";
            this.label_pos_version.Size = new System.Drawing.Size(93, 30);
            this.label_pos_version.TabIndex = 125;
            this.label_pos_version.Text = "配送称版本";
            this.label_pos_version.Click += new System.EventHandler(this.versionUp_Click);
            this.label_pos_version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAutoDelivery
            // 
            this.btnAutoDelivery.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAutoDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(36, 128, 245);
            this.btnAutoDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(36, 128, 245);
            this.btnAutoDelivery.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnAutoDelivery.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnAutoDelivery.Appearance.Options.UseBackColor = true;
            this.btnAutoDelivery.Appearance.Options.UseBorderColor = true;
            this.btnAutoDelivery.Appearance.Options.UseFont = true;
            this.btnAutoDelivery.Appearance.Options.UseForeColor = true;
            this.btnAutoDelivery.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnAutoDelivery.Location = new System.Drawing.Point(167, 152);
            this.btnAutoDelivery.Name = "btnAutoDelivery";
            this.btnAutoDelivery.Size = new System.Drawing.Size(273, 122);
            this.btnAutoDelivery.TabIndex = 119;
            this.btnAutoDelivery.Text = "自动配送";
            this.btnAutoDelivery.Click += new System.EventHandler(this.btnAutoDelivery_Click);
            // 
            // btnManualDelivery
            // 
            this.btnManualDelivery.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnManualDelivery.Appearance.BackColor = System.Drawing.Color.FromArgb(242, 93, 0);
            this.btnManualDelivery.Appearance.BorderColor = System.Drawing.Color.FromArgb(242, 93, 0);
            this.btnManualDelivery.Appearance.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.btnManualDelivery.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnManualDelivery.Appearance.Options.UseBackColor = true;
            this.btnManualDelivery.Appearance.Options.UseBorderColor = true;
            this.btnManualDelivery.Appearance.Options.UseFont = true;
            this.btnManualDelivery.Appearance.Options.UseForeColor = true;
            this.btnManualDelivery.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnManualDelivery.Location = new System.Drawing.Point(552, 152);
            this.btnManualDelivery.Name = "btnManualDelivery";
            this.btnManualDelivery.Size = new System.Drawing.Size(273, 122);
            this.btnManualDelivery.TabIndex = 118;
            this.btnManualDelivery.Text = "手动配送";
            this.btnManualDelivery.Click += new System.EventHandler(this.btnManualDelivery_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // OnLineNavigation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 712);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OnLineNavigation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OnLineNavigation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Navigation_FormClosed);
            this.Load += new System.EventHandler(this.OnLineNavigation_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
