namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// A MIYA_PAYMENT row (each non-null property is a column of the insert).
    /// </summary>
    public class MiyaPaymentModel
    {
        public string PAYMENT_ID { get; set; }
        public string IS_SYNC { get; set; }
    }
}
