namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A PAUSE_ORDER_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class PauseOrderItemModel
    {
        public string PAUSE_ORDER_ID { get; set; }
    }
}
