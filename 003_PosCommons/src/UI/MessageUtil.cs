/*
 * The message box every screen uses. Each ShowMessageBox overload builds a modal, top-most box with
 * a title, an icon and the message, waits for the user and returns the button's DialogResult: the
 * confirm button gives OK, the cancel button (only shown for MessageBoxButton.OKCancel/YesNo or
 * MessageBoxButtons.OKCancel/YesNo) gives Cancel. A seconds argument above zero closes the box by
 * itself after that many seconds, counting down on screen; it then returns OK when there is only
 * one button and Cancel when there are two, so an unattended question is never confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosCommons.UI
{
    public static class MessageUtil
    {
        /// <summary>
        /// 消息种类（失败等），显示为错误图标
        /// </summary>
        public enum Messages
        {
            FAILD
        }

        public static readonly MsgBoxType MB_TYPE_ERROR = MsgBoxType.Error;

        private const string DefaultTitle = "提示信息";

        public static DialogResult ShowMessageBox(string msg)
        {
            return Show(msg, DefaultTitle, MessageBoxIcon.Information, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, int seconds)
        {
            return Show(msg, DefaultTitle, MessageBoxIcon.Information, false, seconds);
        }

        public static DialogResult ShowMessageBox(string msg, string title)
        {
            return Show(msg, title, MessageBoxIcon.Information, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, int seconds)
        {
            return Show(msg, title, MessageBoxIcon.Information, false, seconds);
        }

        public static DialogResult ShowMessageBox(string msg, MsgBoxType type)
        {
            return Show(msg, DefaultTitle, type.Icon, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MsgBoxType type)
        {
            return Show(msg, title, type.Icon, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MsgBoxType type, int seconds)
        {
            return Show(msg, title, type.Icon, false, seconds);
        }

        public static DialogResult ShowMessageBox(string msg, MsgBoxType.MessageBoxIconType icon)
        {
            return Show(msg, DefaultTitle, ToIcon(icon), false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MsgBoxType.MessageBoxIconType icon)
        {
            return Show(msg, title, ToIcon(icon), false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MsgBoxType.MessageBoxButtonType button, MsgBoxType.MessageBoxIconType icon)
        {
            return Show(msg, title, ToIcon(icon), button == MsgBoxType.MessageBoxButtonType.OKCancel, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MessageBoxButton button)
        {
            return ShowMessageBox(msg, title, button, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MessageBoxButton button, int seconds)
        {
            bool twoButtons = button != MessageBoxButton.OK;
            return Show(msg, title, twoButtons ? MessageBoxIcon.Question : MessageBoxIcon.Information, twoButtons, seconds, button == MessageBoxButton.YesNo);
        }

        public static DialogResult ShowMessageBox(string msg, MessageBoxButtons buttons)
        {
            return ShowMessageBox(msg, DefaultTitle, buttons);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MessageBoxButtons buttons)
        {
            bool twoButtons = buttons != MessageBoxButtons.OK;
            return Show(msg, title, twoButtons ? MessageBoxIcon.Question : MessageBoxIcon.Information, twoButtons, 0, buttons == MessageBoxButtons.YesNo);
        }

        public static DialogResult ShowMessageBox(string msg, MessageBoxIcon icon)
        {
            return Show(msg, DefaultTitle, icon, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, MessageBoxIcon icon)
        {
            return Show(msg, title, icon, false, 0);
        }

        public static DialogResult ShowMessageBox(string msg, string title, Messages message)
        {
            return Show(msg, title, MessageBoxIcon.Error, false, 0);
        }

        private static MessageBoxIcon ToIcon(MsgBoxType.MessageBoxIconType icon)
        {
            switch (icon)
            {
                case MsgBoxType.MessageBoxIconType.Warning: return MessageBoxIcon.Warning;
                case MsgBoxType.MessageBoxIconType.Error: return MessageBoxIcon.Error;
                case MsgBoxType.MessageBoxIconType.Information: return MessageBoxIcon.Information;
                default: return MessageBoxIcon.None;
            }
        }

        private static DialogResult Show(string msg, string title, MessageBoxIcon icon, bool twoButtons, int seconds, bool yesNo = false)
        {
            using (MessageForm form = new MessageForm(msg, title, icon, twoButtons, seconds, yesNo))
            {
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// 消息框窗体
        /// </summary>
        private class MessageForm : Form
        {
            private readonly Label lblTitle = new Label();
            private readonly PictureBox picIcon = new PictureBox();
            private readonly Label lblMessage = new Label();
            private readonly Label lblSeconds = new Label();
            private readonly Button btnOK = new Button();
            private readonly Button btnCancel = new Button();
            private readonly Timer timer = new Timer();
            private readonly bool twoButtons;
            private int seconds;

            public MessageForm(string msg, string title, MessageBoxIcon icon, bool twoButtons, int seconds, bool yesNo)
            {
                this.twoButtons = twoButtons;
                this.seconds = seconds;

                this.FormBorderStyle = FormBorderStyle.None;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.TopMost = true;
                this.ShowInTaskbar = false;
                this.BackColor = Color.White;
                this.ClientSize = new Size(520, 240);
                this.Text = title;

                lblTitle.BackColor = SystemColors.ActiveBorder;
                lblTitle.Font = new Font("微软雅黑", 12F);
                lblTitle.Location = new Point(0, 0);
                lblTitle.Size = new Size(520, 30);
                lblTitle.TextAlign = ContentAlignment.MiddleLeft;
                lblTitle.Text = title;

                picIcon.Location = new Point(24, 70);
                picIcon.Size = new Size(48, 48);
                picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
                picIcon.Image = IconImage(icon);

                lblMessage.Font = new Font("微软雅黑", 14F);
                lblMessage.Location = new Point(90, 36);
                lblMessage.Size = new Size(410, 118);
                lblMessage.TextAlign = ContentAlignment.MiddleLeft;
                lblMessage.Text = msg;

                lblSeconds.Font = new Font("微软雅黑", 11F, FontStyle.Bold);
                lblSeconds.ForeColor = Color.Red;
                lblSeconds.Location = new Point(90, 154);
                lblSeconds.Size = new Size(410, 24);
                lblSeconds.TextAlign = ContentAlignment.MiddleCenter;
                lblSeconds.Visible = seconds > 0;

                btnOK.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
                btnOK.Size = new Size(140, 50);
                btnOK.Text = yesNo ? "是" : "确定";
                btnOK.DialogResult = DialogResult.OK;

                btnCancel.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
                btnCancel.Size = new Size(140, 50);
                btnCancel.Text = yesNo ? "否" : "取消";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Visible = twoButtons;

                if (twoButtons)
                {
                    btnOK.Location = new Point(100, 182);
                    btnCancel.Location = new Point(280, 182);
                }
                else
                {
                    btnOK.Location = new Point(190, 182);
                }

                this.Controls.Add(lblTitle);
                this.Controls.Add(picIcon);
                this.Controls.Add(lblMessage);
                this.Controls.Add(lblSeconds);
                this.Controls.Add(btnOK);
                this.Controls.Add(btnCancel);
                this.AcceptButton = btnOK;
                this.CancelButton = twoButtons ? btnCancel : btnOK;

                if (seconds > 0)
                {
                    ShowSeconds();
                    timer.Interval = 1000;
                    timer.Tick += timer_Tick;
                }
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                if (seconds > 0)
                {
                    timer.Start();
                }
            }

            private void timer_Tick(object sender, EventArgs e)
            {
                seconds--;
                ShowSeconds();
                if (seconds <= 0)
                {
                    timer.Stop();
                    // 自动关闭：单按钮为确定，双按钮按取消处理
                    this.DialogResult = twoButtons ? DialogResult.Cancel : DialogResult.OK;
                }
            }

            private void ShowSeconds()
            {
                lblSeconds.Text = seconds.ToString() + "秒后自动关闭";
            }

            private static Image IconImage(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                    case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                    case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                    case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                    default: return null;
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    timer.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
