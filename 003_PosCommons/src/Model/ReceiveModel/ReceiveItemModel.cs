namespace PosCommons.Model.ReceiveModel
{
    /// <summary>
    /// A RECEIVE_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class ReceiveItemModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        public decimal? QUANTITY { get; set; }
        public string IS_SYNC { get; set; }
    }
}
