/*
 * Describes one product offered for delivery with its identity, units, display sequence, delivery
 * and sale prices, tare and packing details.
 */
namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A product offered for delivery (product choice, preset keys).
    /// </summary>
    public class ProductModel
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        public string PRIMARY_UNIT { get; set; }
        public string PRODUCT_TYPE_ID { get; set; }
        public string UNIT_MEMO { get; set; }
        /// <summary>
        /// Every number here is nullable, so a missing value stays null instead of reading as 0.
        /// </summary>
        public int? SEQNUM { get; set; }
        public decimal? DELIVERY_PRICE { get; set; }
        public decimal? DELIVERY_PRICE_1 { get; set; }
        public decimal? SALE_PRICE { get; set; }
        public decimal? TARE { get; set; }
        public string TARE_TYPE { get; set; }
        public int? PACK_QUANTITY { get; set; }
        public decimal? PACK_WEIGHT { get; set; }
        public string PACK_TYPE { get; set; }
    }
}
