namespace PrintTemplate.Template
{
    /// <summary>
    /// 发货单小票: 58 mm receipt paper, delivery note of docId from the database.
    /// </summary>
    public class DeliveryReportPrintS : DeliveryNoteReport
    {
        public DeliveryReportPrintS(string docId)
            : base(580, 2029, false)
        {
            this.LoadDelivery(docId);
        }
    }
}
