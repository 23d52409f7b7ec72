namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// An INVENTORY_TRANSFER row.
    /// </summary>
    public class TransferModel
    {
    }
}
