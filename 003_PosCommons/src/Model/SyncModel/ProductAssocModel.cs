using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT_ASSOC row downloaded by SyncData (each property is a column).
    /// </summary>
    public class ProductAssocModel
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_ASSOC_TYPE_ID { get; set; }
        public string PRODUCT_ID_TO { get; set; }
        public decimal QUANTITY { get; set; }
        public int SCRAP_FACTOR { get; set; }
        public int SEQUENCE_NUM { get; set; }
        public DateTime FROM_DATE { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
