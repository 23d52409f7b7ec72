using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A PRODUCT row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncProductModel
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_BARCODE { get; set; }
        public string IS_OVER_SALE { get; set; }
        public string PRODUCT_NAME { get; set; }
        public string PRODUCT_TYPE_ID { get; set; }
        public string REQUIRE_INVENTORY { get; set; }
        public decimal SALE_PRICE { get; set; }
        public string SALE_UNIT { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
