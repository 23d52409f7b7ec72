using System.IO;
using System.Net;
using System.Text;

namespace PosCommons.NetWork
{
    /// <summary>
    /// 后台接口调用: POST 表单文本, 返回应答文本(UTF-8)
    /// </summary>
    public static class RestClient
    {
        /// <summary>
        /// POST 请求, formBody 为表单文本(如 "jsonStr=...")
        /// </summary>
        public static string post(string url, string formBody)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";
            byte[] body = Encoding.UTF8.GetBytes(formBody ?? "");
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
