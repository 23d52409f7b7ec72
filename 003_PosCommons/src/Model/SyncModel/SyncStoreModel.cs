using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_STORE row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncStoreModel
    {
        public string PRODUCT_STORE_ID { get; set; }
        public string STORE_NAME { get; set; }
        public string STORE_STATUS_ID { get; set; }
        public string OWNER_PARTY_ID { get; set; }
        public string ADDRESS { get; set; }
        public string TELEPHONE { get; set; }
        public string IS_PEELING { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
