namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_CATEGORY row downloaded by SyncData (each property is a column).
    /// </summary>
    public class ProductCategoryModel
    {
        public string PRODUCT_CATEGORY_ID { get; set; }
        public string CATEGORY_NAME { get; set; }
        public string CATEGORY_TYPE { get; set; }
    }
}
