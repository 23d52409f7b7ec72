using System;

namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// An ORDER_HEADER row (each non-null property is a column of the insert).
    /// </summary>
    public class OrderHeaderModel
    {
        public string ORDER_ID { get; set; }
        public string EXTERNAL_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public DateTime? POSTING_DATE { get; set; }
        public DateTime? TAKEAWAY_DATE { get; set; }
        public int? PRINT_NUM { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? LAST_UPDATED_STAMP { get; set; }
    }
}
