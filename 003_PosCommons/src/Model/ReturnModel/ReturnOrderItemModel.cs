namespace PosCommons.Model.ReturnModel
{
    /// <summary>
    /// A RETURN_ORDER_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class ReturnOrderItemModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        public decimal? UNIT_PRICE { get; set; }
        public decimal? QUANTITY { get; set; }
        public decimal? SALE_AMOUNT { get; set; }
        public decimal? BASE_PRICE { get; set; }
        public decimal? RETURN_PRICE { get; set; }
        public string ATTR_NAME1 { get; set; }
        public string PROMO_ID { get; set; }
        public string IS_SYNC { get; set; }
    }
}
