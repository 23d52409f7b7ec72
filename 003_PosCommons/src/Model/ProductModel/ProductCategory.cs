namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A product category (small product type) with its name.
    /// </summary>
    public class ProductCategory
    {
        public string PRODUCT_CATEGORY_ID { get; set; }
        public string CATEGORY_NAME { get; set; }
    }
}
