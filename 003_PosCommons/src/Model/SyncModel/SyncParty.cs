using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PARTY row (user) downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncParty
    {
        public string PARTY_ID { get; set; }
        public string PARTY_TYPE_ID { get; set; }
        public string USER_LOGIN_ID { get; set; }
        public string CURRENT_PASSWORD { get; set; }
        public string ENABLED { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
