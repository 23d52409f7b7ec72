namespace PosCommons.Model.UserModel
{
    /// <summary>
    /// A row read for its carrier party.
    /// </summary>
    public class UserModel
    {
        public string CARRIER_PARTY_ID { get; set; }
    }
}
