namespace PosCommons.Model.ReturnModel
{
    /// <summary>
    /// A REFUND_ORDER row: a refund by payment style (each non-null property is a column of the insert).
    /// </summary>
    public class RefundOrderModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string STYLE { get; set; }
        public decimal? AMOUNT { get; set; }
        public string EXT_PAYMENT_ID { get; set; }
        public string PLATFORM_TYPE { get; set; }
        public string IS_SYNC { get; set; }
    }
}
