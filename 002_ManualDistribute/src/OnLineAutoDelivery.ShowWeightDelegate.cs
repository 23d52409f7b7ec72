/*
 * Declares handleShowWeight, a private delegate type nested in the OnLineAutoDelivery form, for
 * methods that take a raw byte array of weight data and return nothing.
 */
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using IND880.Advance.APIClient;
using MainProject;
using Newtonsoft.Json;
using MES.WMS.Common;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using PrintTemplate;

namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        private delegate void handleShowWeight(byte[] bytes_weight);
    }
}
