namespace PosCommons.Model.Temp
{
    /// <summary>
    /// A discount on an online take-out order.
    /// </summary>
    public class OnLineTakeOutOrderDiscountInfo
    {
        public string discountName { get; set; }
        public string amount { get; set; }
    }
}
