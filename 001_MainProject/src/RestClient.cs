/*
 * Sends HTTP GET requests or JSON POST requests and returns the response body decoded as UTF-8.
 * Both public methods build an HttpWebRequest and pass it to getReply, so an error status that
 * comes with a body returns that body as text rather than throwing.
 */
using System.IO;
using System.Net;
using System.Text;

namespace MainProject
{
    /// <summary>
    /// 后台接口调用(Program.cfg["url"] + "api/system/...")：GET 或 POST JSON，返回应答文本(UTF-8)
    /// </summary>
    public static class RestClient
    {
        /// <summary>
        /// GET 请求
        /// </summary>
        public static string getHttp(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            return getReply(request);
        }

        /// <summary>
        /// POST 请求，jsonBody 为 JSON 文本
        /// </summary>
        public static string postHttp(string url, string jsonBody)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json;charset=UTF-8";
            // A null body is sent as an empty string, which gives a ContentLength of 0.
            byte[] body = Encoding.UTF8.GetBytes(jsonBody ?? "");
            // ContentLength is set before GetRequestStream is called, and the stream is closed
            // before the reply is read.
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            return getReply(request);
        }

        /// <summary>
        /// 读取应答文本；服务器返回错误状态时也返回其应答文本
        /// </summary>
        private static string getReply(HttpWebRequest request)
        {
            WebResponse response;
            try
            {
                response = request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
