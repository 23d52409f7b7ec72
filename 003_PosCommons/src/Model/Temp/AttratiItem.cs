namespace PosCommons.Model.Temp
{
    /// <summary>
    /// Scale choice for the delivery screens: scaleType "SG" selects the SG DLL scale, anything else the IND880 terminal.
    /// </summary>
    public class AttratiItem
    {
        public static string scaleType;
    }
}
