namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A product delivery plan chosen before automatic delivery.
    /// </summary>
    public class ProductDeliveryPlanModel
    {
        public string PLAN_ID { get; set; }
        public string PLAN_NAME { get; set; }
    }
}
