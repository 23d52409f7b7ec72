namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// The header of an order chosen on the online manual delivery screen.
    /// </summary>
    public class DistributeHeaderModel
    {
        public string DOC_ID { get; set; }
        public string PS_MODE { get; set; }
        public string GEO_NAME { get; set; }
    }
}
