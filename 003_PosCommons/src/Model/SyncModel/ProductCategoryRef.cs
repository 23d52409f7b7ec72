namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A CATEGORY_PRODUCT_REF row downloaded by SyncData (each property is a column).
    /// </summary>
    public class ProductCategoryRef
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_CATEGORY_ID { get; set; }
        public int PRODUCT_SEQUENCE { get; set; }
    }
}
