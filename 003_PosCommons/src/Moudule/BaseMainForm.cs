/*
 * Base of the main (navigation) window that opens the delivery screens; they hold it to show it
 * again and bring it to the front when they close.
 */
using System.Windows.Forms;

namespace PosCommons.Moudule
{
    public class BaseMainForm : Form
    {
        public BaseMainForm()
        {
            this.KeyPreview = true;
        }
    }
}
