/*
 * Holds a delivered line used by the delivery screens. Only four members feed the delivered grid
 * through DeliveryBindData; the rest travel with the line. Every member is nullable, so unset
 * values stay null.
 */
namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A weighed line on the delivery screens (grid row, saved in the session file).
    /// </summary>
    public class DeliveryItemDtlModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string BASE_ENTRY { get; set; }
        public int? BASE_LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        /// <summary>
        /// Fills the first column of the delivered grid.
        /// </summary>
        public string PRODUCT_NAME { get; set; }
        public string PRIMARY_UNIT { get; set; }
        public string MINOR_UNIT { get; set; }
        public string MEMO { get; set; }
        public string BATCH_ID { get; set; }
        public string RETURN_STATUS_ID { get; set; }
        /// <summary>
        /// Fills the box-number column.
        /// </summary>
        public int? BOX_ID { get; set; }
        public decimal? PRICE { get; set; }
        public decimal? PRICE1 { get; set; }
        /// <summary>
        /// Fills the last column of the delivered grid.
        /// </summary>
        public decimal? QUANTITY { get; set; }
        public decimal? MINOR_QUANTITY { get; set; }
        /// <summary>
        /// Fills the bag/piece count column, not the quantity column.
        /// </summary>
        public decimal? DELIVERY_QUANTITY { get; set; }
        public decimal? RETURN_QUANTITY { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? YH_QUANTITY { get; set; }
        /// <summary>
        /// Kept as text, unlike the DateTime? stamps of DeliveryItemModel, so DataBase.ToList
        /// stores a date column here as its invariant-culture string.
        /// </summary>
        public string CREATED_DATETIME { get; set; }
        public string PRODUCT_STORE_ID_TO { get; set; }
        public string FAULT_TYPE_MEMO { get; set; }
        public string ATTNAME2 { get; set; }
    }
}
