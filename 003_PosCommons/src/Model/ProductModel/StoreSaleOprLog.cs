/*
 * Holds one store operation log entry: its id, store, memo text and an optional creation time.
 */
using System;

namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A STORE_SALE_OPR_LOG row.
    /// </summary>
    public class StoreSaleOprLog
    {
        public string LOG_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string MEMO { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
    }
}
