using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.Data.Helpers;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ManualDistribute.EppApi;
using ManualDistribute.skin;
using MES.WMS.WebClient;
using NLog;
using PosCommons.Model.DistributeModel;
using Timer = System.Timers.Timer;

namespace ManualDistribute
{
    public partial class OnLineAutoDeliveryForm : Form
    {
    }
}
