namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A RESERVE_ORDER_HEADER row.
    /// </summary>
    public class ReserveOrderHeaderModel
    {
    }
}
