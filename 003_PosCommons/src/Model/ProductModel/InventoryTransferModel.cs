namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// An INVENTORY_TRANSFER row.
    /// </summary>
    public class InventoryTransferModel
    {
        public string INVENTORY_TRANSFER_ID { get; set; }
    }
}
