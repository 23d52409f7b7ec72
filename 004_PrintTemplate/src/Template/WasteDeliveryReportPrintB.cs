namespace PrintTemplate.Template
{
    /// <summary>
    /// 废料单-BIG: A4 sheet, waste note of docId from the database.
    /// </summary>
    public class WasteDeliveryReportPrintB : DeliveryNoteReport
    {
        public WasteDeliveryReportPrintB(string docId)
            : base(2100, 2970, true)
        {
            this.LoadWaste(docId);
        }
    }
}
