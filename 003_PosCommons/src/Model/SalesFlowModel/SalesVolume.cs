namespace PosCommons.Model.SalesFlowModel
{
    /// <summary>
    /// A product line of the sales-volume report.
    /// </summary>
    public class SalesVolume
    {
        public string productName { get; set; }
        public string unit { get; set; }
        public string quality { get; set; }
        public string amount { get; set; }
    }
}
