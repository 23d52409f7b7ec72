/*
 * Holds one sale line: product identity, several price figures, quantity, discount, attribute and
 * promotion, return totals and a sync flag.
 */
namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// An ORDER_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class OrderItemModel
    {
        public string ORDER_ID { get; set; }
        public string ORDER_ITEM_SEQ_ID { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        public decimal? PRODUCT_UNIT_PRICE { get; set; }
        public decimal? QUANTITY { get; set; }
        public decimal? DISPLAY_PRICE { get; set; }
        public decimal? UNIT_PRICE { get; set; }
        public decimal? BASE_PRICE { get; set; }
        public decimal? DISCOUNT_AMOUNT { get; set; }
        public string ATTR_NAME1 { get; set; }
        public string PROMO_ID { get; set; }
        /// <summary>
        /// Left null, these two return fields stay out of the insert; set to 0, they are written as
        /// an explicit zero.
        /// </summary>
        public decimal? RETURN_QUANTITY { get; set; }
        public decimal? RETURN_AMOUNT { get; set; }
        public string IS_SYNC { get; set; }
    }
}
