namespace PosCommons.Model
{
    /// <summary>
    /// A DLL_CONSTANT row (per-store constant such as PRINT_TEMPLATE).
    /// </summary>
    public class DllConstantModel
    {
        public string CONSTANT_VALUE { get; set; }
    }
}
