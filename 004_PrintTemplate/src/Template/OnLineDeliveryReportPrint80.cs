namespace PrintTemplate.Template
{
    using PrintTemplate.Model;
    using System.Collections.Generic;

    /// <summary>
    /// 联系线发货单-80: 80 mm receipt paper (page of DeliveryReportPrint80), delivery note from the lists an online screen built.
    /// </summary>
    public class OnLineDeliveryReportPrint80 : DeliveryNoteReport
    {
        public OnLineDeliveryReportPrint80(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
            : base(751, 2029, false)
        {
            this.ShowDelivery(headers, items, boxitems);
        }
    }
}
