using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosCommons.NetWork
{
    /// <summary>
    /// JSON 工具(Json.NET)
    /// </summary>
    public static class JsonTools
    {
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 是否为 JSON 对象或数组文本
        /// </summary>
        public static bool IsJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return false;
            }
            try
            {
                JToken token = JToken.Parse(json);
                return token is JObject || token is JArray;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }
    }
}
