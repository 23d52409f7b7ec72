namespace PosCommons.Model
{
    /// <summary>
    /// Result of a DAL/BLL call: flag "S" (success) or "F" (failure) and a message.
    /// </summary>
    public class ReturnBaseModel
    {
        public string flag { get; set; }
        public string msg { get; set; }
    }
}
