namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A store delivery window setting (kg conversion).
    /// </summary>
    public class PSDeliveryWindow
    {
        public string KG_CONVER { get; set; }
    }
}
