namespace PrintTemplate.Template
{
    using PrintTemplate.Model;
    using System.Collections.Generic;

    /// <summary>
    /// 联系线发货单小票: 58 mm receipt paper, delivery note from the lists an online screen built.
    /// </summary>
    public class OnLineDeliveryReportPrintS : DeliveryNoteReport
    {
        public OnLineDeliveryReportPrintS(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
            : base(580, 2029, false)
        {
            this.ShowDelivery(headers, items, boxitems);
        }
    }
}
