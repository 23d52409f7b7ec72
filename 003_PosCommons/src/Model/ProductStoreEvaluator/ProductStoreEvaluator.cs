namespace PosCommons.Model.ProductStoreEvaluator
{
    /// <summary>
    /// A PRODUCT_STORE_EVALUATOR row.
    /// </summary>
    public class ProductStoreEvaluator
    {
    }
}
