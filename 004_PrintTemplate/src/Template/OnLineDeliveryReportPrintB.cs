namespace PrintTemplate.Template
{
    using PrintTemplate.Model;
    using System.Collections.Generic;

    /// <summary>
    /// 联系线发货单-BIG: A4 sheet, delivery note from the lists an online screen built.
    /// </summary>
    public class OnLineDeliveryReportPrintB : DeliveryNoteReport
    {
        public OnLineDeliveryReportPrintB(List<DeliveryHeaderPModel> headers, List<DeliveryItemPModel> items, List<DeliveryBModel> boxitems)
            : base(2100, 2970, false)
        {
            this.ShowDelivery(headers, items, boxitems);
        }
    }
}
