using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A product tare row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncTareModel
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public decimal QUANTITY { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
