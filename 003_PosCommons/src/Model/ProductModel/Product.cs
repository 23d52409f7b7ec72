namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A PRODUCT row looked up by product id.
    /// </summary>
    public class Product
    {
        public string PRODUCT_ID { get; set; }
    }
}
