namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A tare or basket-deviation weight.
    /// </summary>
    public class TareWeightModel
    {
        public decimal? WEIGHT { get; set; }
    }
}
