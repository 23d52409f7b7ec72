namespace PosCommons.Model.ProductStore
{
    /// <summary>
    /// A facility (warehouse) of a store.
    /// </summary>
    public class FacilityModel
    {
    }
}
