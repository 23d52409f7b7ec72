/*
 * Holds one line of the current sale: product ids and names, unit, type, four attribute names, and
 * the price, quantity, tare and payment amounts.
 */
namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A line of the current sale as printed on the receipt.
    /// </summary>
    public class SaleItem
    {
        public string productId { get; set; }
        public string productName { get; set; }
        public string otherName { get; set; }
        public string abbreviation { get; set; }
        public string saleUnitName { get; set; }
        public string productTypeId { get; set; }
        public string attrName1 { get; set; }
        public string attrName3 { get; set; }
        public string attrName4 { get; set; }
        public string attrName6 { get; set; }
        /// <summary>
        /// All amounts here are non-nullable decimals that start at 0, so an unset value reads as
        /// zero, never as missing.
        /// </summary>
        public decimal unitPrice { get; set; }
        public decimal saleNum { get; set; }
        public decimal proTare { get; set; }
        public decimal shouldPay { get; set; }
        public decimal malingAmount { get; set; }
        public decimal discountAmount { get; set; }
        public decimal realPay { get; set; }
    }
}
