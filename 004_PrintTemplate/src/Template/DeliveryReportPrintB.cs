namespace PrintTemplate.Template
{
    /// <summary>
    /// 发货单-BIG: A4 sheet, delivery note of docId from the database.
    /// </summary>
    public class DeliveryReportPrintB : DeliveryNoteReport
    {
        public DeliveryReportPrintB(string docId)
            : base(2100, 2970, false)
        {
            this.LoadDelivery(docId);
        }
    }
}
