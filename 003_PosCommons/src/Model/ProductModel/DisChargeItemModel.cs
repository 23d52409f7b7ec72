namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A DISCHARGE_ITEAM line of a discharge.
    /// </summary>
    public class DisChargeItemModel
    {
        public string DISCHARGE_ID { get; set; }
        public string METAIL_CODE { get; set; }
        public string METAIL_NAME { get; set; }
        public decimal? SHOULD_NUM { get; set; }
        public decimal? REAL_NUM { get; set; }
    }
}
