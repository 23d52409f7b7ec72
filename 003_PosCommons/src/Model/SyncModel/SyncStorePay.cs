using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_STORE_PAYMMENT_SETTING row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncStorePay
    {
        public string PRODUCT_STORE_ID { get; set; }
        public string PAYMENT_METHOD_TYPE_ID { get; set; }
        public string PAYMENT_SERVICE_TYPE_ENUM_ID { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
