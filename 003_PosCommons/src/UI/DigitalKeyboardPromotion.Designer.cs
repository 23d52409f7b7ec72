namespace PosCommons.UI
{
    partial class DigitalKeyboardPromotion
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.head = new System.Windows.Forms.Panel();
            this.NumberDisplayTwo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NumberDisplay = new System.Windows.Forms.TextBox();
            this.HeadTitle = new System.Windows.Forms.Label();
            this.Num8 = new PosCommons.UI.SoundButton();
            this.Num7 = new PosCommons.UI.SoundButton();
            this.Num9 = new PosCommons.UI.SoundButton();
            this.Ensure = new PosCommons.UI.SoundButton();
            this.Empty = new PosCommons.UI.SoundButton();
            this.Backspace = new PosCommons.UI.SoundButton();
            this.Back = new PosCommons.UI.SoundButton();
            this.soundButton11 = new PosCommons.UI.SoundButton();
            this.Num00 = new PosCommons.UI.SoundButton();
            this.Num0 = new PosCommons.UI.SoundButton();
            this.Num6 = new PosCommons.UI.SoundButton();
            this.Num5 = new PosCommons.UI.SoundButton();
            this.Num4 = new PosCommons.UI.SoundButton();
            this.Num3 = new PosCommons.UI.SoundButton();
            this.Num2 = new PosCommons.UI.SoundButton();
            this.Num1 = new PosCommons.UI.SoundButton();
            this.head.SuspendLayout();
            this.SuspendLayout();
            // 
            // head
            // 
            this.head.BackColor = System.Drawing.SystemColors.ControlLight;
            this.head.Controls.Add(this.NumberDisplayTwo);
            this.head.Controls.Add(this.label1);
            this.head.Controls.Add(this.NumberDisplay);
            this.head.Controls.Add(this.HeadTitle);
            this.head.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.head.Location = new System.Drawing.Point(0, 0);
            this.head.Margin = new System.Windows.Forms.Padding(0);
            this.head.Name = "head";
            this.head.Size = new System.Drawing.Size(360, 118);
            this.head.TabIndex = 54;
            // 
            // NumberDisplayTwo
            // 
            this.NumberDisplayTwo.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NumberDisplayTwo.HideSelection = false;
            this.NumberDisplayTwo.Location = new System.Drawing.Point(145, 66);
            this.NumberDisplayTwo.Margin = new System.Windows.Forms.Padding(0);
            this.NumberDisplayTwo.Name = "NumberDisplayTwo";
            this.NumberDisplayTwo.Size = new System.Drawing.Size(175, 34);
            this.NumberDisplayTwo.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(25, 66);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 40);
            this.label1.TabIndex = 2;
            this.label1.Text = "促销折扣:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NumberDisplay
            // 
            this.NumberDisplay.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NumberDisplay.HideSelection = false;
            this.NumberDisplay.Location = new System.Drawing.Point(145, 15);
            this.NumberDisplay.Margin = new System.Windows.Forms.Padding(0);
            this.NumberDisplay.Name = "NumberDisplay";
            this.NumberDisplay.Size = new System.Drawing.Size(175, 34);
            this.NumberDisplay.TabIndex = 1;
            // 
            // HeadTitle
            // 
            this.HeadTitle.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HeadTitle.Location = new System.Drawing.Point(25, 15);
            this.HeadTitle.Margin = new System.Windows.Forms.Padding(0);
            this.HeadTitle.Name = "HeadTitle";
            this.HeadTitle.Size = new System.Drawing.Size(120, 40);
            this.HeadTitle.TabIndex = 0;
            this.HeadTitle.Text = "促销小时:";
            this.HeadTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Num8
            // 
            this.Num8.AllowFocus = false;
            this.Num8.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num8.Appearance.Options.UseFont = true;
            this.Num8.Location = new System.Drawing.Point(90, 118);
            this.Num8.Margin = new System.Windows.Forms.Padding(0);
            this.Num8.Name = "Num8";
            this.Num8.Size = new System.Drawing.Size(90, 70);
            this.Num8.TabIndex = 53;
            this.Num8.TabStop = false;
            this.Num8.Text = "8";
            this.Num8.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num7
            // 
            this.Num7.AllowFocus = false;
            this.Num7.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num7.Appearance.Options.UseFont = true;
            this.Num7.Location = new System.Drawing.Point(0, 118);
            this.Num7.Margin = new System.Windows.Forms.Padding(0);
            this.Num7.Name = "Num7";
            this.Num7.Size = new System.Drawing.Size(90, 70);
            this.Num7.TabIndex = 52;
            this.Num7.TabStop = false;
            this.Num7.Text = "7";
            this.Num7.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num9
            // 
            this.Num9.AllowFocus = false;
            this.Num9.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num9.Appearance.Options.UseFont = true;
            this.Num9.Location = new System.Drawing.Point(180, 118);
            this.Num9.Margin = new System.Windows.Forms.Padding(0);
            this.Num9.Name = "Num9";
            this.Num9.Size = new System.Drawing.Size(90, 70);
            this.Num9.TabIndex = 51;
            this.Num9.TabStop = false;
            this.Num9.Text = "9";
            this.Num9.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Ensure
            // 
            this.Ensure.AllowFocus = false;
            this.Ensure.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Ensure.Appearance.Options.UseFont = true;
            this.Ensure.Location = new System.Drawing.Point(270, 258);
            this.Ensure.Margin = new System.Windows.Forms.Padding(0);
            this.Ensure.Name = "Ensure";
            this.Ensure.Size = new System.Drawing.Size(90, 210);
            this.Ensure.TabIndex = 50;
            this.Ensure.TabStop = false;
            this.Ensure.Text = "确\r\n定";
            // 
            // Empty
            // 
            this.Empty.AllowFocus = false;
            this.Empty.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Empty.Appearance.Options.UseFont = true;
            this.Empty.Location = new System.Drawing.Point(270, 188);
            this.Empty.Margin = new System.Windows.Forms.Padding(0);
            this.Empty.Name = "Empty";
            this.Empty.Size = new System.Drawing.Size(90, 70);
            this.Empty.TabIndex = 48;
            this.Empty.TabStop = false;
            this.Empty.Text = "清空";
            this.Empty.Click += new System.EventHandler(this.Empty_Click);
            // 
            // Backspace
            // 
            this.Backspace.AllowFocus = false;
            this.Backspace.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Backspace.Appearance.Options.UseFont = true;
            this.Backspace.Location = new System.Drawing.Point(270, 118);
            this.Backspace.Margin = new System.Windows.Forms.Padding(0);
            this.Backspace.Name = "Backspace";
            this.Backspace.Size = new System.Drawing.Size(90, 70);
            this.Backspace.TabIndex = 47;
            this.Backspace.TabStop = false;
            this.Backspace.Text = "退格";
            this.Backspace.Click += new System.EventHandler(this.Backspace_Click);
            // 
            // Back
            // 
            this.Back.AllowFocus = false;
            this.Back.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Back.Appearance.Options.UseFont = true;
            this.Back.Location = new System.Drawing.Point(0, 398);
            this.Back.Margin = new System.Windows.Forms.Padding(0);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(270, 70);
            this.Back.TabIndex = 46;
            this.Back.TabStop = false;
            this.Back.Text = "返回";
            // 
            // soundButton11
            // 
            this.soundButton11.AllowFocus = false;
            this.soundButton11.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.soundButton11.Appearance.Options.UseFont = true;
            this.soundButton11.Location = new System.Drawing.Point(180, 328);
            this.soundButton11.Margin = new System.Windows.Forms.Padding(0);
            this.soundButton11.Name = "soundButton11";
            this.soundButton11.Size = new System.Drawing.Size(90, 70);
            this.soundButton11.TabIndex = 45;
            this.soundButton11.TabStop = false;
            this.soundButton11.Text = ".";
            this.soundButton11.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num00
            // 
            this.Num00.AllowFocus = false;
            this.Num00.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num00.Appearance.Options.UseFont = true;
            this.Num00.Location = new System.Drawing.Point(90, 328);
            this.Num00.Margin = new System.Windows.Forms.Padding(0);
            this.Num00.Name = "Num00";
            this.Num00.Size = new System.Drawing.Size(90, 70);
            this.Num00.TabIndex = 44;
            this.Num00.TabStop = false;
            this.Num00.Text = "00";
            this.Num00.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num0
            // 
            this.Num0.AllowFocus = false;
            this.Num0.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num0.Appearance.Options.UseFont = true;
            this.Num0.Location = new System.Drawing.Point(0, 328);
            this.Num0.Margin = new System.Windows.Forms.Padding(0);
            this.Num0.Name = "Num0";
            this.Num0.Size = new System.Drawing.Size(90, 70);
            this.Num0.TabIndex = 43;
            this.Num0.TabStop = false;
            this.Num0.Text = "0";
            this.Num0.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num6
            // 
            this.Num6.AllowFocus = false;
            this.Num6.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num6.Appearance.Options.UseFont = true;
            this.Num6.Location = new System.Drawing.Point(180, 188);
            this.Num6.Margin = new System.Windows.Forms.Padding(0);
            this.Num6.Name = "Num6";
            this.Num6.Size = new System.Drawing.Size(90, 70);
            this.Num6.TabIndex = 39;
            this.Num6.TabStop = false;
            this.Num6.Text = "6";
            this.Num6.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num5
            // 
            this.Num5.AllowFocus = false;
            this.Num5.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num5.Appearance.Options.UseFont = true;
            this.Num5.Location = new System.Drawing.Point(90, 188);
            this.Num5.Margin = new System.Windows.Forms.Padding(0);
            this.Num5.Name = "Num5";
            this.Num5.Size = new System.Drawing.Size(90, 70);
            this.Num5.TabIndex = 38;
            this.Num5.TabStop = false;
            this.Num5.Text = "5";
            this.Num5.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num4
            // 
            this.Num4.AllowFocus = false;
            this.Num4.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num4.Appearance.Options.UseFont = true;
            this.Num4.Location = new System.Drawing.Point(0, 188);
            this.Num4.Margin = new System.Windows.Forms.Padding(0);
            this.Num4.Name = "Num4";
            this.Num4.Size = new System.Drawing.Size(90, 70);
            this.Num4.TabIndex = 37;
            this.Num4.TabStop = false;
            this.Num4.Text = "4";
            this.Num4.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num3
            // 
            this.Num3.AllowFocus = false;
            this.Num3.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num3.Appearance.Options.UseFont = true;
            this.Num3.Location = new System.Drawing.Point(180, 258);
            this.Num3.Margin = new System.Windows.Forms.Padding(0);
            this.Num3.Name = "Num3";
            this.Num3.Size = new System.Drawing.Size(90, 70);
            this.Num3.TabIndex = 36;
            this.Num3.TabStop = false;
            this.Num3.Text = "3";
            this.Num3.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num2
            // 
            this.Num2.AllowFocus = false;
            this.Num2.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num2.Appearance.Options.UseFont = true;
            this.Num2.Location = new System.Drawing.Point(90, 258);
            this.Num2.Margin = new System.Windows.Forms.Padding(0);
            this.Num2.Name = "Num2";
            this.Num2.Size = new System.Drawing.Size(90, 70);
            this.Num2.TabIndex = 35;
            this.Num2.TabStop = false;
            this.Num2.Text = "2";
            this.Num2.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // Num1
            // 
            this.Num1.AllowFocus = false;
            this.Num1.Appearance.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Num1.Appearance.Options.UseFont = true;
            this.Num1.Location = new System.Drawing.Point(0, 258);
            this.Num1.Margin = new System.Windows.Forms.Padding(0);
            this.Num1.Name = "Num1";
            this.Num1.Size = new System.Drawing.Size(90, 70);
            this.Num1.TabIndex = 34;
            this.Num1.TabStop = false;
            this.Num1.Text = "1";
            this.Num1.Click += new System.EventHandler(this.NumberInput_Click);
            // 
            // DigitalKeyboardPromotion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.head);
            this.Controls.Add(this.Num8);
            this.Controls.Add(this.Num7);
            this.Controls.Add(this.Num9);
            this.Controls.Add(this.Ensure);
            this.Controls.Add(this.Empty);
            this.Controls.Add(this.Backspace);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.soundButton11);
            this.Controls.Add(this.Num00);
            this.Controls.Add(this.Num0);
            this.Controls.Add(this.Num6);
            this.Controls.Add(this.Num5);
            this.Controls.Add(this.Num4);
            this.Controls.Add(this.Num3);
            this.Controls.Add(this.Num2);
            this.Controls.Add(this.Num1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DigitalKeyboardPromotion";
            this.Size = new System.Drawing.Size(360, 469);
            this.head.ResumeLayout(false);
            this.head.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void NumberInput_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send(((DevExpress.XtraEditors.SimpleButton)sender).Text);
        }

        private void Backspace_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.SendKeys.Send("{BACKSPACE}");
        }

        private void Empty_Click(object sender, System.EventArgs e)
        {
            NumberDisplay.Text = "";
            NumberDisplayTwo.Text = "";
        }

        public SoundButton Num1;
        public SoundButton Num2;
        public SoundButton Num3;
        public SoundButton Num4;
        public SoundButton Num5;
        public SoundButton Num6;
        public SoundButton Num0;
        public SoundButton Num00;
        public SoundButton soundButton11;
        public SoundButton Backspace;
        public SoundButton Empty;
        public SoundButton Num9;
        public SoundButton Num8;
        public SoundButton Num7;
        public System.Windows.Forms.Panel head;
        public SoundButton Back;
        public SoundButton Ensure;
        public System.Windows.Forms.TextBox NumberDisplay;
        public System.Windows.Forms.Label HeadTitle;

        public string TitleText
        {
            get { return HeadTitle.Text; }
            set { HeadTitle.Text = value; }
        }
        public int TitleHeight
        {
            get { return HeadTitle.Height; }
            set { HeadTitle.Height = value; }
        }
        public int TitleWidth
        {
            get { return HeadTitle.Width; }
            set { HeadTitle.Width = value; }
        }

        public int NumLeft
        {
            get { return NumberDisplay.Left; }
            set { NumberDisplay.Left = value; }
        }
        public System.Windows.Forms.TextBox NumberDisplayTwo;
        public System.Windows.Forms.Label label1;
    }
}
