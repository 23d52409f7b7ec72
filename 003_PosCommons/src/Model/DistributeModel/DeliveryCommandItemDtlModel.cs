/*
 * Holds one order line as filled by DataBase.ToList; the plan grid shows its PRODUCT_NAME,
 * QUANTITY and PRIMARY_UNIT. DELIVERY_PRODUCT_QUANTITY has no setter and no matching field, so a
 * column of that name is ignored on load, and its value always mirrors QUANTITY.
 */
namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A line of a delivery order: the product and quantity to deliver.
    /// </summary>
    public class DeliveryCommandItemDtlModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        public string PRIMARY_UNIT { get; set; }
        public string SALE_UNIT { get; set; }
        /// <summary>
        /// A null quantity shows as an empty cell in the plan grid.
        /// </summary>
        public decimal? QUANTITY { get; set; }
        /// <summary>
        /// 要货数量: the plan grid's name for QUANTITY
        /// </summary>
        public decimal? DELIVERY_PRODUCT_QUANTITY { get { return QUANTITY; } }
        public decimal? MINOR_QUANTITY { get; set; }
        public decimal? YH_QUANTITY { get; set; }
        public decimal? DELIVERY_QUANTITY { get; set; }
        public decimal? DELIVERY_PRICE { get; set; }
        public decimal? DELIVERY_PRICE_1 { get; set; }
        public decimal? SALE_PRICE { get; set; }
        public decimal? TARE { get; set; }
        public string TARE_TYPE { get; set; }
        public string PACK_TYPE { get; set; }
        public decimal? PACK_WEGIHT { get; set; }
        public int? BOX_ID { get; set; }
        /// <summary>
        /// Not nullable, so a NULL or unconvertible SIGN column loads as false.
        /// </summary>
        public bool SIGN { get; set; }
    }
}
