namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// An ORDER_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class OrderItemModel
    {
        public string ORDER_ID { get; set; }
        public string ORDER_ITEM_SEQ_ID { get; set; }
        public decimal? RETURN_QUANTITY { get; set; }
        public decimal? RETURN_AMOUNT { get; set; }
        public string IS_SYNC { get; set; }
    }
}
