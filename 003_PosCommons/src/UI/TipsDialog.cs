/*
 * Shows one shared, borderless notice window with a title, a message and an information icon.
 * Callers use show, which takes the single static instance (or builds a new one once the old one
 * is disposed), fills in the labels and shows it without blocking the caller. The confirm button
 * closes the window. Each timer tick lowers a static count, updates the countdown label and closes
 * the window when the count reaches zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosCommons.UI
{
    public class TipsDialog : Form
    {
        public static TipsDialog dialog;
        public string dialogResult = string.Empty;
        public enum MessageDialogStyle
        {
            INFO,
            QUESTION,
            ERROR
        }

        /// <summary>
        /// Static, so the count is kept across window instances; only the tick handler changes it.
        /// </summary>
        public static int second = 3;
        #region UI组件

        public Label title;
        public PictureBox dialogImg;
        public Label message;
        public DevExpress.XtraEditors.SimpleButton confirmBtn;
        private Label label1;
        public Timer timer1;
        private System.ComponentModel.IContainer components = null;

        #endregion

        private TipsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing a window shown with Show disposes it, so a disposed instance is replaced rather
        /// than reused.
        /// </summary>
        private static TipsDialog getInstance()
        {
            if (dialog == null)
            {
                dialog = new TipsDialog();
            }
            else
            {
                if (dialog.IsDisposed) dialog = new TipsDialog();
            }
            return dialog;
        }

        public static void show(string title, string message)
        {

            TipsDialog dialog = getInstance();
            dialog.title.Text = title;
            dialog.message.Text = message;
            dialog.dialogImg.Image = SystemIcons.Information.ToBitmap(); ;
            dialog.Show();
        }

        public static TipsDialog GetTipsDialog()
        {
            TipsDialog dialog = getInstance();
            return dialog;
        }

        private void confirmBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            second--;
            dialog.label1.Text = second.ToString() + "秒后自动关闭";
            // From 3, the window closes on the third tick (3→2→1→0).
            if (second == 0)
            {
                dialog.Close();
                timer1.Enabled = false;
            }
        }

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
            this.components = new System.ComponentModel.Container();
            this.title = new Label();
            this.dialogImg = new PictureBox();
            this.message = new Label();
            this.confirmBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dialogImg)).BeginInit();
            this.SuspendLayout();
            // 
            // title
            // 
            this.title.BackColor = SystemColors.ActiveBorder;
            this.title.Font = new Font("微软雅黑", 12F);
            this.title.Location = new Point(0, 0);
            this.title.Margin = new Padding(0);
            this.title.Name = "title";
            this.title.Size = new Size(633, 29);
            this.title.TabIndex = 0;
            this.title.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dialogImg
            // 
            this.dialogImg.Location = new Point(39, 75);
            this.dialogImg.Name = "dialogImg";
            this.dialogImg.Size = new Size(55, 55);
            this.dialogImg.TabIndex = 1;
            this.dialogImg.TabStop = false;
            // 
            // message
            // 
            this.message.Font = new Font("微软雅黑", 15F);
            this.message.Location = new Point(111, 32);
            this.message.Margin = new Padding(2, 0, 2, 0);
            this.message.Name = "message";
            this.message.Size = new Size(510, 109);
            this.message.TabIndex = 2;
            this.message.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // confirmBtn
            // 
            this.confirmBtn.Appearance.Font = new Font("微软雅黑", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.confirmBtn.Appearance.Options.UseFont = true;
            this.confirmBtn.Appearance.Options.UseTextOptions = true;
            this.confirmBtn.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.confirmBtn.Location = new Point(229, 199);
            this.confirmBtn.Margin = new Padding(0);
            this.confirmBtn.Name = "confirmBtn";
            this.confirmBtn.Size = new Size(183, 60);
            this.confirmBtn.TabIndex = 3;
            this.confirmBtn.TabStop = false;
            this.confirmBtn.Text = "确定";
            this.confirmBtn.Click += new EventHandler(this.confirmBtn_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("微软雅黑", 15F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(224, 150);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(188, 38);
            this.label1.TabIndex = 4;
            this.label1.Text = "3秒后自动关闭";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // TipsDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 270);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.confirmBtn);
            this.Controls.Add(this.message);
            this.Controls.Add(this.dialogImg);
            this.Controls.Add(this.title);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(245, 250);
            this.Name = "TipsDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "formMessageBox";
            ((System.ComponentModel.ISupportInitialize)(this.dialogImg)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
