/*
 * Looks up where a web service is: the settings file XML\WebServiceConfig.xml in the program's
 * folder holds one element per service; the element named by node gives, in its attributes, the
 * address (the attribute named by attribute), the SOAP method ("method") and a serial number
 * ("serialNo"). A missing file, element or attribute gives empty strings.
 */
using System;
using System.IO;
using System.Xml;

namespace PosCommons.XML
{
    public class GetData
    {
        /// <summary>
        /// 配置文件
        /// </summary>
        public static string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "WebServiceConfig.xml");

        /// <summary>
        /// 根据节点、属性取得服务地址、方法名、流水号
        /// </summary>
        public static void GetUrl(string node, string attribute, out string url, out string method, out string serialNo)
        {
            url = string.Empty;
            method = string.Empty;
            serialNo = string.Empty;
            if (!File.Exists(configFile))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(configFile);
            XmlElement element = doc.SelectSingleNode("//" + node) as XmlElement;
            if (element == null)
            {
                return;
            }
            url = element.GetAttribute(attribute);
            method = element.GetAttribute("method");
            serialNo = element.GetAttribute("serialNo");
        }
    }
}
