namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// An ORDER_DISCOUNT row of a sale (each non-null property is a column of the insert).
    /// </summary>
    public class OrderDiscout
    {
        public string DOC_ID { get; set; }
        public string PRODUCT_PROMO_ID { get; set; }
        public decimal? PROMO_AMOUNT { get; set; }
    }
}
