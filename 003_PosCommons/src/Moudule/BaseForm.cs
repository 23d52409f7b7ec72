/*
 * Base of the delivery screens. KeyPreview is on so the screen's own KeyDown handler sees the
 * F-keys before the focused control does; screens override Dispose(bool) as any Form. saveOptLog
 * appends an operator-action entry to the program's day log.
 */
using System.Windows.Forms;

namespace PosCommons.Moudule
{
    public class BaseForm : Form
    {
        public BaseForm()
        {
            this.KeyPreview = true;
        }

        /// <summary>
        /// 保存操作日志
        /// </summary>
        public void saveOptLog(string msg)
        {
            LogHelpler.WriteLog("操作日志：" + msg);
        }
    }
}
