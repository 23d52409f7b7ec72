/*
 * Declares a private delegate type for handlers that take a weight reading as a raw byte array.
 */
using System.Windows.Forms;

using PosCommons.Model.DistributeModel;
using PosCommons.Moudule;
using IND880.Advance.APIClient;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;
using System.Net.Sockets;
using PrintTemplate;

namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        private delegate void handleShowWeight(byte[] bytes_weight);
    }
}
