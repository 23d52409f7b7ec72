namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A STORE_SALE_OPR_LOG row.
    /// </summary>
    public class StoreSaleOprLog
    {
    }
}
