namespace PosCommons.Model.ReceiveModel
{
    /// <summary>
    /// A RECEIVE_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class ReceiveItemModel
    {
        public string DOC_ID { get; set; }
        public string IS_SYNC { get; set; }
    }
}
