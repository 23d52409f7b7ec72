namespace PosCommons.Model.CheckoutModel
{
    /// <summary>
    /// A payment-method line of the shift checkout (count and amount).
    /// </summary>
    public class CheckoutItem
    {
        public string paymentMethod { get; set; }
        public string totalNum { get; set; }
        public string totalMoney { get; set; }
    }
}
