namespace PosCommons.UI
{
    partial class DigitalKeyboard_small_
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
            this.Num7 = new PosCommons.UI.SoundButton();
            this.Point = new PosCommons.UI.SoundButton();
            this.Num00 = new PosCommons.UI.SoundButton();
            this.Num8 = new PosCommons.UI.SoundButton();
            this.Num0 = new PosCommons.UI.SoundButton();
            this.Empty = new PosCommons.UI.SoundButton();
            this.Num3 = new PosCommons.UI.SoundButton();
            this.Num9 = new PosCommons.UI.SoundButton();
            this.Backspace = new PosCommons.UI.SoundButton();
            this.Num2 = new PosCommons.UI.SoundButton();
            this.Num4 = new PosCommons.UI.SoundButton();
            this.Num6 = new PosCommons.UI.SoundButton();
            this.Num1 = new PosCommons.UI.SoundButton();
            this.Num5 = new PosCommons.UI.SoundButton();
            this.cancelBtn = new PosCommons.UI.SoundButton();
            this.Confirm = new PosCommons.UI.SoundButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Num7
            // 
            this.Num7.AllowFocus = false;
            this.Num7.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num7.Appearance.Options.UseFont = true;
            this.Num7.Location = new System.Drawing.Point(0, 0);
            this.Num7.Margin = new System.Windows.Forms.Padding(0);
            this.Num7.Name = "Num7";
            this.Num7.Size = new System.Drawing.Size(75, 75);
            this.Num7.TabIndex = 116;
            this.Num7.TabStop = false;
            this.Num7.Text = "7";
            // 
            // Point
            // 
            this.Point.AllowFocus = false;
            this.Point.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Point.Appearance.Options.UseFont = true;
            this.Point.Location = new System.Drawing.Point(150, 225);
            this.Point.Margin = new System.Windows.Forms.Padding(0);
            this.Point.Name = "Point";
            this.Point.Size = new System.Drawing.Size(75, 75);
            this.Point.TabIndex = 127;
            this.Point.TabStop = false;
            this.Point.Text = ".";
            // 
            // Num00
            // 
            this.Num00.AllowFocus = false;
            this.Num00.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num00.Appearance.Options.UseFont = true;
            this.Num00.Location = new System.Drawing.Point(75, 225);
            this.Num00.Margin = new System.Windows.Forms.Padding(0);
            this.Num00.Name = "Num00";
            this.Num00.Size = new System.Drawing.Size(75, 75);
            this.Num00.TabIndex = 123;
            this.Num00.TabStop = false;
            this.Num00.Text = "00";
            // 
            // Num8
            // 
            this.Num8.AllowFocus = false;
            this.Num8.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num8.Appearance.Options.UseFont = true;
            this.Num8.Location = new System.Drawing.Point(75, 0);
            this.Num8.Margin = new System.Windows.Forms.Padding(0);
            this.Num8.Name = "Num8";
            this.Num8.Size = new System.Drawing.Size(75, 75);
            this.Num8.TabIndex = 120;
            this.Num8.TabStop = false;
            this.Num8.Text = "8";
            // 
            // Num0
            // 
            this.Num0.AllowFocus = false;
            this.Num0.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num0.Appearance.Options.UseFont = true;
            this.Num0.Location = new System.Drawing.Point(0, 225);
            this.Num0.Margin = new System.Windows.Forms.Padding(0);
            this.Num0.Name = "Num0";
            this.Num0.Size = new System.Drawing.Size(75, 75);
            this.Num0.TabIndex = 119;
            this.Num0.TabStop = false;
            this.Num0.Text = "0";
            // 
            // Empty
            // 
            this.Empty.AllowFocus = false;
            this.Empty.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Empty.Appearance.Options.UseFont = true;
            this.Empty.Location = new System.Drawing.Point(225, 75);
            this.Empty.Margin = new System.Windows.Forms.Padding(0);
            this.Empty.Name = "Empty";
            this.Empty.Size = new System.Drawing.Size(75, 75);
            this.Empty.TabIndex = 129;
            this.Empty.TabStop = false;
            this.Empty.Text = "清空";
            // 
            // Num3
            // 
            this.Num3.AllowFocus = false;
            this.Num3.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num3.Appearance.Options.UseFont = true;
            this.Num3.Location = new System.Drawing.Point(150, 150);
            this.Num3.Margin = new System.Windows.Forms.Padding(0);
            this.Num3.Name = "Num3";
            this.Num3.Size = new System.Drawing.Size(75, 75);
            this.Num3.TabIndex = 126;
            this.Num3.TabStop = false;
            this.Num3.Text = "3";
            // 
            // Num9
            // 
            this.Num9.AllowFocus = false;
            this.Num9.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num9.Appearance.Options.UseFont = true;
            this.Num9.Location = new System.Drawing.Point(150, 0);
            this.Num9.Margin = new System.Windows.Forms.Padding(0);
            this.Num9.Name = "Num9";
            this.Num9.Size = new System.Drawing.Size(75, 75);
            this.Num9.TabIndex = 124;
            this.Num9.TabStop = false;
            this.Num9.Text = "9";
            // 
            // Backspace
            // 
            this.Backspace.AllowFocus = false;
            this.Backspace.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Backspace.Appearance.Options.UseFont = true;
            this.Backspace.Location = new System.Drawing.Point(225, 0);
            this.Backspace.Margin = new System.Windows.Forms.Padding(0);
            this.Backspace.Name = "Backspace";
            this.Backspace.Size = new System.Drawing.Size(75, 75);
            this.Backspace.TabIndex = 128;
            this.Backspace.TabStop = false;
            this.Backspace.Text = "退格";
            // 
            // Num2
            // 
            this.Num2.AllowFocus = false;
            this.Num2.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num2.Appearance.Options.UseFont = true;
            this.Num2.Location = new System.Drawing.Point(75, 150);
            this.Num2.Margin = new System.Windows.Forms.Padding(0);
            this.Num2.Name = "Num2";
            this.Num2.Size = new System.Drawing.Size(75, 75);
            this.Num2.TabIndex = 122;
            this.Num2.TabStop = false;
            this.Num2.Text = "2";
            // 
            // Num4
            // 
            this.Num4.AllowFocus = false;
            this.Num4.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num4.Appearance.Options.UseFont = true;
            this.Num4.Location = new System.Drawing.Point(0, 75);
            this.Num4.Margin = new System.Windows.Forms.Padding(0);
            this.Num4.Name = "Num4";
            this.Num4.Size = new System.Drawing.Size(75, 75);
            this.Num4.TabIndex = 117;
            this.Num4.TabStop = false;
            this.Num4.Text = "4";
            // 
            // Num6
            // 
            this.Num6.AllowFocus = false;
            this.Num6.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num6.Appearance.Options.UseFont = true;
            this.Num6.Location = new System.Drawing.Point(150, 75);
            this.Num6.Margin = new System.Windows.Forms.Padding(0);
            this.Num6.Name = "Num6";
            this.Num6.Size = new System.Drawing.Size(75, 75);
            this.Num6.TabIndex = 125;
            this.Num6.TabStop = false;
            this.Num6.Text = "6";
            // 
            // Num1
            // 
            this.Num1.AllowFocus = false;
            this.Num1.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num1.Appearance.Options.UseFont = true;
            this.Num1.Location = new System.Drawing.Point(0, 150);
            this.Num1.Margin = new System.Windows.Forms.Padding(0);
            this.Num1.Name = "Num1";
            this.Num1.Size = new System.Drawing.Size(75, 75);
            this.Num1.TabIndex = 118;
            this.Num1.TabStop = false;
            this.Num1.Text = "1";
            // 
            // Num5
            // 
            this.Num5.AllowFocus = false;
            this.Num5.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Num5.Appearance.Options.UseFont = true;
            this.Num5.Location = new System.Drawing.Point(75, 75);
            this.Num5.Margin = new System.Windows.Forms.Padding(0);
            this.Num5.Name = "Num5";
            this.Num5.Size = new System.Drawing.Size(75, 75);
            this.Num5.TabIndex = 121;
            this.Num5.TabStop = false;
            this.Num5.Text = "5";
            // 
            // cancelBtn
            // 
            this.cancelBtn.AllowFocus = false;
            this.cancelBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.cancelBtn.Appearance.Options.UseFont = true;
            this.cancelBtn.Location = new System.Drawing.Point(225, 150);
            this.cancelBtn.Margin = new System.Windows.Forms.Padding(0);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 75);
            this.cancelBtn.TabIndex = 131;
            this.cancelBtn.TabStop = false;
            this.cancelBtn.Text = "取消";
            // 
            // Confirm
            // 
            this.Confirm.AllowFocus = false;
            this.Confirm.Appearance.Font = new System.Drawing.Font("微软雅黑", 14F);
            this.Confirm.Appearance.Options.UseFont = true;
            this.Confirm.Location = new System.Drawing.Point(225, 225);
            this.Confirm.Margin = new System.Windows.Forms.Padding(0);
            this.Confirm.Name = "Confirm";
            this.Confirm.Size = new System.Drawing.Size(75, 75);
            this.Confirm.TabIndex = 130;
            this.Confirm.TabStop = false;
            this.Confirm.Text = "确认";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.Num7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Confirm, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.cancelBtn, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.Point, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.Num8, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Num3, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.Num00, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.Num9, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.Empty, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.Num2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.Num0, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.Backspace, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.Num4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Num6, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.Num1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.Num5, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(300, 300);
            this.tableLayoutPanel1.TabIndex = 132;
            // 
            // DigitalKeyboard_small_
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DigitalKeyboard_small_";
            this.Size = new System.Drawing.Size(300, 300);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public PosCommons.UI.SoundButton Num7;
        public PosCommons.UI.SoundButton Point;
        public PosCommons.UI.SoundButton Num00;
        public PosCommons.UI.SoundButton Num8;
        public PosCommons.UI.SoundButton Num0;
        public PosCommons.UI.SoundButton Empty;
        public PosCommons.UI.SoundButton Num3;
        public PosCommons.UI.SoundButton Num9;
        public PosCommons.UI.SoundButton Backspace;
        public PosCommons.UI.SoundButton Num2;
        public PosCommons.UI.SoundButton Num4;
        public PosCommons.UI.SoundButton Num6;
        public PosCommons.UI.SoundButton Num1;
        public PosCommons.UI.SoundButton Num5;
        public PosCommons.UI.SoundButton cancelBtn;
        public PosCommons.UI.SoundButton Confirm;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
