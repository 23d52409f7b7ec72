namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A delivery note header (held by the screens, no members read).
    /// </summary>
    public class DeliveryHeaderDtlModel
    {
    }
}
