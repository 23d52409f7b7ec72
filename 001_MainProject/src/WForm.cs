/*
 * Builds a borderless 300×80 wait form that is centred on screen and kept out of the taskbar; its
 * only content is a label that fills it and shows a centred loading message.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace MainProject
{
    /// <summary>
    /// 等待窗体(导航页打开配送界面时显示)
    /// </summary>
    public class WForm : WaitForm
    {
        private Label lblWait;

        public WForm()
        {
            this.lblWait = new Label();
            this.lblWait.Dock = DockStyle.Fill;
            this.lblWait.Font = new Font("微软雅黑", 14F);
            this.lblWait.Text = "正在加载，请稍候...";
            this.lblWait.TextAlign = ContentAlignment.MiddleCenter;
            // ClientSize sets the inner area; with no border this is also the size of the window.
            this.ClientSize = new Size(300, 80);
            this.Controls.Add(this.lblWait);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
        }
    }
}
