/*
 * Shows a modal, always-on-top checkout message box with a title, a message, a system icon and one
 * or two buttons, and returns which button closed it. Both show and showDialog first build a new
 * dialog, whose constructor points the static cancelBtn and confirmBtn at that dialog's own
 * buttons. Only then are the buttons configured, so construction must come before those settings.
 * The confirm button yields OK and the cancel button yields Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PosCommons.UI
{
    public partial class CheckoutMessageDialoger : Form
    {
        /// <summary>
        /// Static, so shared by every instance; each constructor replaces both with new buttons in
        /// its own panel, so they always refer to the most recently built dialog.
        /// </summary>
        public static SimpleButton cancelBtn;

        public static SimpleButton confirmBtn;

        public enum MessageDialogStyle
        {
            INFO,
            QUESTION,
            ERROR
        }

        private CheckoutMessageDialoger()
        {
            InitializeComponent();
            // Both buttons are 130 wide in the 350-pixel panel; cancel sits at 220 so its right
            // edge meets the panel's edge at 350.
            cancelBtn = new SimpleButton();
            confirmBtn = new SimpleButton();
            cancelBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            cancelBtn.Appearance.Options.UseFont = true;
            cancelBtn.Location = new System.Drawing.Point(220, 0);
            cancelBtn.Margin = new System.Windows.Forms.Padding(0);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new System.Drawing.Size(130, 60);
            cancelBtn.TabIndex = 1;
            cancelBtn.TabStop = false;
            cancelBtn.Text = "取消";
            // The handlers are bound to this instance, so a click closes the dialog that owns the
            // button even after the static fields move on.
            cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            confirmBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            confirmBtn.Appearance.Options.UseFont = true;
            confirmBtn.Location = new System.Drawing.Point(0, 0);
            confirmBtn.Margin = new System.Windows.Forms.Padding(0);
            confirmBtn.Name = "confirmBtn";
            confirmBtn.Size = new System.Drawing.Size(130, 60);
            confirmBtn.TabIndex = 2;
            confirmBtn.TabStop = false;
            confirmBtn.Text = "继续结账";
            confirmBtn.Click += new System.EventHandler(this.confirmBtn_Click);
            this.panel1.Controls.Add(CheckoutMessageDialoger.confirmBtn);
            this.panel1.Controls.Add(CheckoutMessageDialoger.cancelBtn);
            // Repeats the designer's TopMost so the dialog stays above full-screen checkout
            // windows.
            this.TopMost = true;
        }

        private static CheckoutMessageDialoger getInstance()
        {
            return new CheckoutMessageDialoger();
        }   

        /// <summary>
        /// The dialog's result comes from the button handlers; closing it any other way makes
        /// ShowDialog return Cancel.
        /// </summary>
        public static DialogResult show(string title, MessageDialogStyle style, string message)
        {
            CheckoutMessageDialoger dialoger = getInstance();
            dialoger.title.Text = title;
            dialoger.message.Text = message;
            // INFO and ERROR show only the confirm button, at left 100, so it spans 100 to 230
            // near the middle of the panel.
            if (style.Equals(MessageDialogStyle.INFO))
            {
                confirmBtn.Left = 100;
                confirmBtn.Visible = true;
                cancelBtn.Visible = false;

                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            }
            else if(style.Equals(MessageDialogStyle.ERROR))
            {
                confirmBtn.Left = 100;
                confirmBtn.Visible = true;
                cancelBtn.Visible = false;

                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Error.ToBitmap();
            }
            else
            {
                // Any style other than INFO or ERROR, in practice QUESTION, shows both buttons
                // with confirm moved back to the left edge.
                CheckoutMessageDialoger.confirmBtn.Left = 0;
                confirmBtn.Visible = true;
                cancelBtn.Visible = true;
                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Question.ToBitmap();
            }

            DialogResult result = dialoger.ShowDialog();
            dialoger.dialogImg.Image.Dispose();
            dialoger.Dispose();
            return result;
        }

        /// <summary>
        /// The result is discarded; the caller only waits until the dialog is dismissed.
        /// </summary>
        public static void show(string title, string message)
        {
            CheckoutMessageDialoger.show(title, MessageDialogStyle.INFO, message);
        }

        /// <summary>
        /// Behaves the same as show, building the dialog with the constructor directly.
        /// </summary>
        public static DialogResult showDialog(string title, MessageDialogStyle style, string message)
        {
            CheckoutMessageDialoger dialoger = new CheckoutMessageDialoger();
            dialoger.title.Text = title;
            dialoger.message.Text = message;
            if (style.Equals(MessageDialogStyle.INFO))
            {
                confirmBtn.Left = 100;
                confirmBtn.Visible = true;
                cancelBtn.Visible = false;

                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            }
            else if (style.Equals(MessageDialogStyle.ERROR))
            {
                confirmBtn.Left = 100;
                confirmBtn.Visible = true;
                cancelBtn.Visible = false;

                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Error.ToBitmap();
            }
            else
            {
                confirmBtn.Left = 0;
                confirmBtn.Visible = true;
                cancelBtn.Visible = true;
                dialoger.dialogImg.Image = System.Drawing.SystemIcons.Question.ToBitmap();
            }

            DialogResult result = dialoger.ShowDialog();
            dialoger.dialogImg.Image.Dispose();
            dialoger.Dispose();
            return result;
        }

        /// <summary>
        /// The two-argument form always uses INFO, so it can only return OK or Cancel from a
        /// non-button close.
        /// </summary>
        public static DialogResult showDialog(string title, string message)
        {
            return CheckoutMessageDialoger.showDialog(title, MessageDialogStyle.INFO, message);
        }

        private void confirmBtn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form already ends ShowDialog with that value; Close
            // then follows.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
