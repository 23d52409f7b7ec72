/*
 * Holds one downloaded delivery-command header: document id, statuses, sync flag, movement type,
 * the two stores, updating user, amount, print number and timestamps.
 */
using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A DELIVERY_COMMAND_HEADER row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncDeliCommHeader
    {
        public string DOC_ID { get; set; }
        public string DOC_STATUS { get; set; }
        public string STATUS { get; set; }
        public string IS_SYNC { get; set; }
        public string MOVEMENT_TYPE_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string PRODUCT_STORE_ID_TO { get; set; }
        public string UPDATE_USER_ID { get; set; }
        /// <summary>
        /// Numbers and dates here are non-nullable, so before assignment they hold 0 and
        /// DateTime.MinValue.
        /// </summary>
        public decimal AMOUNT { get; set; }
        public decimal PRINT_NUM { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
