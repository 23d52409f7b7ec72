/*
 * Holds one payment row of an order, with its line number, method, external reference, amounts,
 * note and sync fields.
 */
using System;

namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A PAYMENT row (each non-null property is a column of the insert).
    /// </summary>
    public class PaymentModel
    {
        public string PAYMENT_ID { get; set; }
        public string ORDER_ID { get; set; }
        public string LINE_NO { get; set; }
        public string PAYMENT_METHOD_TYPE_ID { get; set; }
        public string EXT_PAYMENT_ID { get; set; }
        /// <summary>
        /// These three amounts are plain decimals that start at 0 and are never null, so they
        /// always become columns.
        /// </summary>
        public decimal SHOULD_AMOUNT { get; set; }
        public decimal MAX_AMOUNT { get; set; }
        public decimal CHANGE_AMOUNT { get; set; }
        public decimal? RETURN_AMOUNT { get; set; }
        public string PAY_NOTE { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? LAST_UPDATED_STAMP { get; set; }
    }
}
