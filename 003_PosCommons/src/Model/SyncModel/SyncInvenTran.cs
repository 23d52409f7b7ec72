/*
 * Holds one downloaded inventory transfer row: transfer id, base entry, facility, product, store,
 * on-hand and promised amounts, user, sync flag and timestamps.
 */
using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// An INVENTORY_TRANSFER row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncInvenTran
    {
        public string INVENTORY_TRANSFER_ID { get; set; }
        public string BASE_ENTRY { get; set; }
        public string FACILITY_ID { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        /// <summary>
        /// Both amounts are non-nullable decimals, so an unassigned one holds 0.
        /// </summary>
        public decimal ONHAND { get; set; }
        public decimal PROMISE { get; set; }
        public string UPDATE_USER_ID { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
