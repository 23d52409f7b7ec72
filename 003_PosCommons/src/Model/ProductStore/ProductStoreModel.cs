namespace PosCommons.Model.ProductStore
{
    /// <summary>
    /// A store (PRODUCT_STORE row, or the store chosen on the delivery screens).
    /// </summary>
    public class ProductStoreModel
    {
        public string PRODUCT_STORE_ID { get; set; }
        public string STORE_NAME { get; set; }
        public string STORE_NAMES { get; set; }
        public string STORE_STATUS_ID { get; set; }
        public string PRODUCT_STORE_TYPE_ID { get; set; }
        public string GEO_ID { get; set; }
        public string GEO_NAME { get; set; }
        public string BRAND_CODE { get; set; }
        public string BRAND_NAME { get; set; }
    }
}
