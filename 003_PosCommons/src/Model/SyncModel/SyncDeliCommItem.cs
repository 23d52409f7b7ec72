/*
 * Holds one downloaded delivery-command line: document and line numbers, product, the two
 * facilities, three quantities, price and timestamps.
 */
using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A DELIVERY_COMMAND_ITEM row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncDeliCommItem
    {
        public string DOC_ID { get; set; }
        /// <summary>
        /// LINE_NO is a decimal while BASE_LINE_NO is an int, so comparing them converts the int to
        /// decimal.
        /// </summary>
        public decimal LINE_NO { get; set; }
        public int BASE_LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        public string FACILITY_ID { get; set; }
        public string FACILITY_ID_TO { get; set; }
        public decimal QUANTITY { get; set; }
        public decimal DELIVERY_QUANTITY { get; set; }
        public decimal MINOR_QUANTITY { get; set; }
        public decimal PRICE { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
