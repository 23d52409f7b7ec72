/*
 * Holds one key/value pair from a web-service reply, both strings.
 */
namespace PosCommons.WebServices {
    /// <summary>
    /// 出参key value 格式
    /// </summary>
   public class PosMsg
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
