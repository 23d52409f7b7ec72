using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class OnLineManualDeliveryForm : Form
    {
        #region 代理逻辑
        private delegate void handleShowWeight(byte[] bytes_weight);//用于刷新重量显示数据
        #endregion
    }
}
