namespace PrintTemplate.Template
{
    using PrintTemplate.Model;
    using System.Collections.Generic;

    /// <summary>
    /// 联系线发货单-A5: A5 sheet, delivery note from the lists an online screen built.
    /// </summary>
    public class OnLineDeliveryReportPrintA5 : DeliveryNoteReport
    {
        public OnLineDeliveryReportPrintA5(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
            : base(1480, 2100, false)
        {
            this.ShowDelivery(headers, items, boxitems);
        }
    }
}
