namespace PosCommons.Model.ReturnModel
{
    /// <summary>
    /// A RETURN_ORDER_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class ReturnOrderItemModel
    {
        public string DOC_ID { get; set; }
        public string IS_SYNC { get; set; }
    }
}
