namespace PosCommons.Model
{
    /// <summary>
    /// Result of a card/POS back-end call: flag and message.
    /// </summary>
    public class BasePosModel
    {
        public string flag { get; set; }
        public string msg { get; set; }
    }
}
