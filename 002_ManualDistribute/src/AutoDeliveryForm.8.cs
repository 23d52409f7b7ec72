using System.Windows.Forms;

using MES.ComputerInfo;
using MES.Network6._0.Common.ConnectFactory;
using MES.WMS.Common.CodeType;
using PosCommons.BLL.Interface;
using PosCommons.Model.DistributeModel;
using PosCommons.Moudule;
using PosCommons.Network.ConnectFactory;
using PosCommons.Table.GridModules;
using PosCommons.UIHelper;
using IND880.Advance.APIClient;
using DevExpress.XtraEditors.Controls;
using Newtonsoft.Json;
using PosCommons.Model.FeedRecordModel;
using PosCommons.DAL;
using WMS_Core.BLL.Instructions;
using MES.WMS.Common.Utility.Code;
using WMS_Core.Model;
using WMS_Core.Abstraction.WMS;
using WMS_Core.BLL.WMS;
using System.Net.Sockets;
using PrintTemplate;
using PosCommons.Dialog.Warning;

namespace ManualDistribute
{
    public partial class AutoDeliveryForm : BaseForm
    {
        private delegate void handleShowWeight(byte[] bytes_weight);
    }
}
