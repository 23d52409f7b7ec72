namespace PosCommons.Model.UserModel
{
    /// <summary>
    /// Versions of the receipt printer DLL (expected and found).
    /// </summary>
    public class AttrationItem
    {
        public static string cDllVersion;
        public static string posDllVersion;
    }
}
