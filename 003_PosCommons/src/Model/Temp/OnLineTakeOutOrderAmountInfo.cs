namespace PosCommons.Model.Temp
{
    /// <summary>
    /// The amounts of an online take-out order.
    /// </summary>
    public class OnLineTakeOutOrderAmountInfo
    {
        public string deliveryFee { get; set; }
        public string discountAmount { get; set; }
        public string actualAmount { get; set; }
    }
}
