/*
 * Gives one condiment's standard: its name, a quantity defaulting to 0, and the unit.
 */
namespace PosCommons.Model.ProductModel
{
    /// <summary>
    /// 门店放料佐料标准(ZY_CONDIMENT_STANDARDS)
    /// </summary>
    public class ZYCondimentStandards
    {
        public string CONDIMENT_NAME { get; set; }
        public decimal USER_QUANTITY { get; set; }
        public string USER_UNIT { get; set; }
    }
}
