namespace PosCommons.Model.UserModel
{
    /// <summary>
    /// The signed-in user, store and scale, set at login and read by every screen.
    /// </summary>
    public class UserLoginModel
    {
        public static string PRODUCT_STORE_ID;
        public static string STORE_NAME;
        public static string NAME;
        public static string PARTY_ID;
        public static string USER_LOGIN_ID;
        public static string SCALE_ID;
        public static string WINDOW_ID;
        public static string IS_WEIGHT;
        public static decimal? WEIGHT;
        public static string PRINT_TEL;
    }
}
