namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// Whether delivery is enabled for a store and product.
    /// </summary>
    public class ProductStoreIsEnableModel
    {
        public string IS_PS { get; set; }
    }
}
