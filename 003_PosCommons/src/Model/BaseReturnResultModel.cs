namespace PosCommons.Model
{
    /// <summary>
    /// The JSON envelope of a card/POS back-end answer: flag, message and the payload.
    /// </summary>
    public class BaseReturnResultModel<T>
    {
        public string flag { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
    }
}
