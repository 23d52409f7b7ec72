/*
 * Holds one receive-command header: document id, posting date, two status codes, base entry, user,
 * the store and source store, amount, movement type, sync flag and timestamps.
 */
using System;

namespace PosCommons.Model.ReceiveModel
{
    /// <summary>
    /// A RECEIVE_COMMAND_HEADER row (each non-null property is a column of the insert).
    /// </summary>
    public class ReceiveCommandHeaderModel
    {
        public string DOC_ID { get; set; }
        public DateTime? POSTING_DATE { get; set; }
        public string DOC_STATUS { get; set; }
        public string STATUS { get; set; }
        public string BASE_ENTRY { get; set; }
        public string USER_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string PRODUCT_STORE_ID_FROM { get; set; }
        /// <summary>
        /// Null when no amount is set, so it is left out of the insert.
        /// </summary>
        public decimal? AMOUNT { get; set; }
        public string MOVEMENT_TYPE_ID { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
        public DateTime? UPDATED_STAMP { get; set; }
    }
}
