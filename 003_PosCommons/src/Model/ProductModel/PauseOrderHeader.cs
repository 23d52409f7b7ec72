namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A PAUSE_ORDER row: a suspended sale (each non-null property is a column of the insert).
    /// </summary>
    public class PauseOrderHeader
    {
        public string PAUSE_ORDER_ID { get; set; }
    }
}
