namespace PrintTemplate.Template
{
    /// <summary>
    /// 废料单小票: 58 mm receipt paper, waste note of docId from the database.
    /// </summary>
    public class WasteDeliveryReportPrintS : DeliveryNoteReport
    {
        public WasteDeliveryReportPrintS(string docId)
            : base(580, 2029, true)
        {
            this.LoadWaste(docId);
        }
    }
}
