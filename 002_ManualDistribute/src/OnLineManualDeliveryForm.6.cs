using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
    }
}
