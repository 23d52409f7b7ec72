namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A product's packed net weight at the factory and whether the scale sorts it.
    /// </summary>
    public class FactoryPackedNetWeight
    {
        public decimal PACKED_NET_WEGIHT { get; set; }
        public string IS_SCALE_SORT { get; set; }
    }
}
