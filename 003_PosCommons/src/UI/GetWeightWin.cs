namespace PosCommons.UI
{
    public class GetWeightWin
    {
        /// <summary>
        /// 门店商品皮重(PRODUCT_STORE_TARE / PRODUCT_TAKE_TARE)
        /// </summary>
        public class ProductTakeTare
        {
            public decimal? QUANTITY { get; set; }
            public decimal? QUANTITY2 { get; set; }
            public decimal? QUANTITY3 { get; set; }
            public decimal? QUANTITY4 { get; set; }
        }
    }
}
