/*
 * Calls a SOAP 1.1 web service method: each entry of the hashtable becomes a parameter element of
 * the request (namespace http://tempuri.org/), the request is posted to the address, and the text
 * of the method's result element in the reply is returned. HTTP and SOAP faults reach the caller
 * as exceptions.
 */
using System.Collections;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace PosCommons.WebServices
{
    public class WebService
    {
        private const string ns = "http://tempuri.org/";

        public static string QuerySoapWebService(Hashtable pars, string url, string methodName)
        {
            StringBuilder body = new StringBuilder();
            body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            body.Append("<soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            body.Append("<soap:Body><" + methodName + " xmlns=\"" + ns + "\">");
            foreach (DictionaryEntry p in pars)
            {
                body.Append("<" + p.Key + ">" + SecurityElement.Escape(System.Convert.ToString(p.Value)) + "</" + p.Key + ">");
            }
            body.Append("</" + methodName + "></soap:Body></soap:Envelope>");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", "\"" + ns + methodName + "\"");
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            XmlDocument doc = new XmlDocument();
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                doc.Load(stream);
            }
            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            mgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            mgr.AddNamespace("t", ns);
            XmlNode result = doc.SelectSingleNode("//soap:Body/t:" + methodName + "Response/t:" + methodName + "Result", mgr);
            return result == null ? string.Empty : result.InnerText;
        }
    }
}
