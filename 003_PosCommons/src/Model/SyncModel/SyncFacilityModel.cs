using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A FACILITY row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncFacilityModel
    {
        public string FACILITY_ID { get; set; }
        public string FACILITY_NAME { get; set; }
        public string FACILITY_TYPE_ID { get; set; }
        public string OWNER_PARTY_ID { get; set; }
        public string OWNER_STORE_ID { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
