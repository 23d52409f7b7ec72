/*
 * 作废要货单前的确认框：确定返回 OK，取消返回 Cancel。
 */
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class Verification : Form
    {
        public Verification()
        {
            // There are no click handlers; each button's DialogResult closes the form.
            InitializeComponent();
        }
    }
}
