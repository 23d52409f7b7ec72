namespace PrintTemplate.Template
{
    /// <summary>
    /// 发货单-A5: A5 sheet, delivery note of docId from the database.
    /// </summary>
    public class DeliveryReportPrintA5 : DeliveryNoteReport
    {
        public DeliveryReportPrintA5(string docId)
            : base(1480, 2100, false)
        {
            this.LoadDelivery(docId);
        }
    }
}
