using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_STORE_ROLE row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncProductStoreRole
    {
        public string PARTY_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string ROLE_TYPE_ID { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
