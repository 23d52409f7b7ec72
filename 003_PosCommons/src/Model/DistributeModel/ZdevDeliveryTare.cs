namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A product's delivery tare.
    /// </summary>
    public class ZdevDeliveryTare
    {
        public string TARE { get; set; }
    }
}
