namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A product feature within a feature category.
    /// </summary>
    public class ProductFeature
    {
        public string PRODUCT_FEATURE_ID { get; set; }
        public string DESCRIPTION { get; set; }
    }
}
