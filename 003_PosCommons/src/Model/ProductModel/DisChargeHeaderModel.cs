/*
 * Holds a discharge header row together with its item lines.
 */
using System;
using System.Collections.Generic;

namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A DISCHARGE_HEADER row with its DISCHARGE_ITEAM lines.
    /// </summary>
    public class DisChargeHeaderModel
    {
        public string DISCHARGE_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        /// <summary>
        /// Null when no quantity is set.
        /// </summary>
        public decimal? QUANTITY { get; set; }
        public string TASTE { get; set; }
        public string TASTEENG { get; set; }
        public string NOMETAIL { get; set; }
        public string NOMETAILSTR { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
        public string IS_SYNC { get; set; }
        /// <summary>
        /// Not a column: it holds the DisChargeItemModel lines, each of which has its own
        /// DISCHARGE_ID, and stays null until assigned.
        /// </summary>
        public List<DisChargeItemModel> itemModel { get; set; }
    }
}
