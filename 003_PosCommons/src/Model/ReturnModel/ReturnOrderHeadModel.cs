using System;

namespace PosCommons.Model.ReturnModel
{
    /// <summary>
    /// A RETURN_ORDER_HEAD row (each non-null property is a column of the insert).
    /// </summary>
    public class ReturnOrderHeadModel
    {
        public string DOC_ID { get; set; }
        public string ORDER_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public DateTime? POSTING_DATE { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? LAST_UPDATED_STAMP { get; set; }
    }
}
