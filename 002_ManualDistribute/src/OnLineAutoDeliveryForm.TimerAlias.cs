using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using NLog;
using PosCommons.Model.DistributeModel;
using Timer = System.Timers.Timer;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
    }
}
