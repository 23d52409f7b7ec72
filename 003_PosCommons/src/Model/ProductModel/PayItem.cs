/*
 * Carries one payment of the sale or return in progress: ids, method types, display name, status,
 * external reference, note and two amounts.
 */
namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A payment of the current sale or return.
    /// </summary>
    public class PayItem
    {
        public string paymentId { get; set; }
        public string payMethodTypeId { get; set; }
        public string payMethod { get; set; }
        public string mobilePayMethodTypeId { get; set; }
        public string otherName { get; set; }
        public string statusId { get; set; }
        public string extPaymentId { get; set; }
        public string payNote { get; set; }
        /// <summary>
        /// Null means not set, unlike 0.
        /// </summary>
        public decimal? maxAmount { get; set; }
        public decimal? changeAmount { get; set; }
    }
}
