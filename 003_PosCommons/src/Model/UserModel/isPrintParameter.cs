namespace PosCommons.Model.UserModel
{
    /// <summary>
    /// Receipt print switches ("0"/"1") and the colour-receipt printer.
    /// </summary>
    public class isPrintParameter
    {
        public static string isPrintMaling;
        public static string isPrintDiscount;
        public static string isPrintRound;
        public static string isPrintSale;
        public static string scPrintName;
        public static string scPrintId;
    }
}
