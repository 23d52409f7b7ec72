namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A store's delivery price row.
    /// </summary>
    public class StoreDeliveryPriceModel
    {
    }
}
