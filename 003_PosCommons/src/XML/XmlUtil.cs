/*
 * Converts between objects and XML with XmlSerializer, loads an XML file into a DataTable, and
 * reads one element's text from a reply string. String-based readers turn failures into null or an
 * empty string; the stream reader and serializer let exceptions through.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Data;

namespace PosCommons.XML
{
    /// <summary>
    /// XMl文件工具
    /// </summary>
    public class XmlUtil
    {
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static object Deserialize(Type type, string xml)
        {
            try
            {
                // Malformed XML or a root that does not match type yields null rather than an
                // exception.
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer xmldes = new XmlSerializer(type);
                    return xmldes.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static object Deserialize(Type type, Stream stream)
        {
            XmlSerializer xmldes = new XmlSerializer(type);
            return xmldes.Deserialize(stream);
        }

        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serializer(Type type, object obj)
        {
            MemoryStream Stream = new MemoryStream();
            XmlSerializer xml = new XmlSerializer(type);
            try
            {
                //序列化对象  
                xml.Serialize(Stream, obj);
            }
            catch (InvalidOperationException)
            {
                throw;
            }

            // Serialize leaves the position at the end, so it is rewound to 0 before reading back
            // the text.
            Stream.Position = 0;
            StreamReader sr = new StreamReader(Stream);
            string str = sr.ReadToEnd();

            return str;
        }

        public static DataTable XmlAnalysisArray(string FileURL)
        {
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(FileURL);
                // ReadXml infers the tables from the file; only the first is returned, and a file
                // with no tables ends in null.
                return ds.Tables[0];
            }
            catch (Exception)
            {
                return null;
            }

        }
        //输出<return>Success</return>，用于解析返回Success的
        public static string XmlAnalysis(string stringRoot, string xml)
        {
            if (!stringRoot.Equals(""))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(xml);
                    // stringRoot is an XPath relative to the root element; e.g. "return" on
                    // <r><return> Success </return></r> gives "Success". A missing node, like
                    // unparsable xml, falls to the catch and yields an empty string.
                    return doc.DocumentElement.SelectSingleNode(stringRoot).InnerXml.Trim();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }

            return "";
        }


    }
}
