using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IND880.Advance.APIClient;
using MainProject;
using MainProject.advance;
using MainProject.Common;
using Newtonsoft.Json;
using ManualDistribute.Logic;
using ManualDistribute.Properties;
using MES.WMS.Common;
using MES.WMS.Common.Http;
using PosCommons.DAL.LocalDb.Model;
using PosCommons.DAL.LocalDbHelper;
using PosCommons.Helpers;
using PosCommons.Helpers.AGV;
using PosCommons.Helpers.LogicHelper;
using PosCommons.Helpers.LogicHelper.DeliveryHelper;
using PosCommons.Model;
using PosCommons.Model.ConstModel;
using PosCommons.Model.DistributeModel;
using PosCommons.Model.Item;
using PosCommons.Model.JSON.WebAPI.ReceiveModel;
using PosCommons.Model.WebAPI.SendModel;
using PosCommons.ViewModel;
using PosCommons.ViewModel.WebAPI.Request;
using SAnt.Join;
using PrintTemplate;
using PosCommons.ViewModel.WebAPI.Response;

namespace ManualDistribute
{
    public partial class OnLineAutoDelivery : Form
    {
        private delegate void handleShowWeight(byte[] bytes_weight);
    }
}
