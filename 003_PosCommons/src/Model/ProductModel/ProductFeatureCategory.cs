namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A PRODUCT_FEATURE_CATEGORY row (optional features of a product).
    /// </summary>
    public class ProductFeatureCategory
    {
        public string PRODUCT_FEATURE_CATEGORY_ID { get; set; }
    }
}
