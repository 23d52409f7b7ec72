namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A SALE_POS_LOG row.
    /// </summary>
    public class SalePosLog
    {
    }
}
