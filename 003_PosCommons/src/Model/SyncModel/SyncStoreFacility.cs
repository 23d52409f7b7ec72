using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_STORE_FACILITY row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncStoreFacility
    {
        public string PRODUCT_STORE_ID { get; set; }
        public string FACILITY_ID { get; set; }
        public string FACILITY_SECQUENCE_ID { get; set; }
        public decimal SEQUENCE_NUM { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
