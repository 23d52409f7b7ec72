/*
 * Holds an order header joined with its destination store's fields. Every member is a public
 * settable property, so DataBase.ToList fills it by case-insensitive column name and leaves
 * members without a matching column null.
 */
using System;

namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A delivery order header with its store details.
    /// </summary>
    public class DeliveryCommandHeaderDtlModel
    {
        public string DOC_ID { get; set; }
        public string PRODUCT_STORE_ID_TO { get; set; }
        public string STORE_NAME_TO { get; set; }
        public string GEO_NAME { get; set; }
        public string STORE_STATUS_ID { get; set; }
        public string PRODUCT_STORE_TYPE_ID { get; set; }
        public string BRAND_CODE { get; set; }
        public string MOVEMENT_TYPE_ID { get; set; }
        public string CARRIER_PARTY_ID { get; set; }
        public string PS_MODE { get; set; }
        public string PS_GROUP { get; set; }
        public string CARRIER_MODE { get; set; }
        public string CARRIER_PLAN { get; set; }
        public string CARRIER_BILLING { get; set; }
        /// <summary>
        /// Nullable, so a NULL or empty posting date loads as null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? POSTING_DATE { get; set; }
    }
}
