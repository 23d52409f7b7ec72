namespace PosCommons.Model.Temp
{
    /// <summary>
    /// A PRODUCT_STORE row looked up by store id.
    /// </summary>
    public class ProductStore
    {
        public string PRODUCT_STORE_ID { get; set; }
    }
}
