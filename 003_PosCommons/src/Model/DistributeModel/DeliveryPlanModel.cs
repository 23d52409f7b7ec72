namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A store delivery plan chosen before automatic delivery.
    /// </summary>
    public class DeliveryPlanModel
    {
        public string DELIVERY_PLAN_ID { get; set; }
        public string DESCRIPTION { get; set; }
        public string FACILITY_ID { get; set; }
        public string FACILITY_NAME { get; set; }
        public string PROD_CATALOG_ID { get; set; }
        public string PSC_CONVER { get; set; }
    }
}
