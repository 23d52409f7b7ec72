using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.IO;
using System.Security.Principal;

namespace PosCommons.CommonMethod
{
    public class StringUtil
    {
        public static string toString(Object o)
        {
            return o == null ? "" : o.ToString();
        }

        public static string toString(Object o, String defaultValue)
        {
            return o == null ? defaultValue : o.ToString();
        }

        /// <summary>
        /// 签名生成
        /// </summary>
        /// <param name="Source">要签名的参数字典</param>
        /// <returns></returns>
        public static string Sign(Dictionary<string, string> Source)
        {
            string dataStr = SortStr(Source);
            return HmacSha1Sign(dataStr, "<SIGN_SECRET>");
        }
        /// <summary>
        /// 字典升序排序
        /// </summary>
        /// <param name="Source">要排序的字典</param>
        /// <returns></returns>
        public static string SortStr(Dictionary<string, string> Source)
        {
            string strUrl = string.Empty;
            Dictionary<string, string> temp = Source.OrderBy(o => o.Key)
                                                         .ToDictionary(o => o.Key, p => p.Value);
            foreach (KeyValuePair<string, string> kvp in temp)
                strUrl = strUrl + kvp.Key + "=" + kvp.Value + "&";
            string resultStr = strUrl.TrimEnd('&');
            return resultStr;
        }

        /// <summary>
        /// HMACSHA1加密
        /// </summary>
        /// <param name="text">要被加密的文本</param>
        /// <param name="key">密钥</param>
        /// <returns></returns>
        public static string HmacSha1Sign(string text, string key)
        {
            HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(key));
            byte[] dataBuffer = hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(text));
            string signStr = Convert.ToBase64String(dataBuffer);
            return signStr;
        }

        /// <summary>
        /// Sha1加密
        /// </summary>
        /// <param name="str">加密字符</param>
        /// <param name="encode">编码格式</param>
        /// <returns>Sha1加密后的语法</returns>
        public static string Sha1(string str, Encoding encode)
        {
            try
            {
                //步骤 一、创建SHA1对象
                SHA1 sha1 = new SHA1CryptoServiceProvider();
                //步骤二、将字符串转化为byte类型数组
                byte[] bytesIn = encode.GetBytes(str);
                //步骤三、调用sha1对象的signData方法，对inputBytes字节类型数组进行编码转换
                byte[] bytesOut = sha1.ComputeHash(bytesIn);
                //步骤四、释放资源
                sha1.Dispose();
                //步骤五、转换encryptedBytes为16进制表示的字符串，存储在变量EncryptText中。
                string result = BitConverter.ToString(bytesOut);
                //步骤六、由于BitConverter.ToString是将所有的字母都变为大写来表示的，所以转换后需要改成小写(视要求而定)
                result = result.Replace("-", "").ToLower();
                return result;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }


        /// <summary>    
        /// HMACSHA1加密
        /// </summary>    
        public static string HMACSHA1Text(string text, string key)
        {
            HMACSHA1 hmacsha1 = new HMACSHA1();
            hmacsha1.Key = Encoding.UTF8.GetBytes(key);
            byte[] dataBuffer = Encoding.UTF8.GetBytes(text);
            byte[] hashBytes = hmacsha1.ComputeHash(dataBuffer);
            return Convert.ToBase64String(hashBytes);
        }


        /// <summary>
        /// URL编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string HttpUrlEncode(string str)
        {
            return HttpUtility.UrlEncode(str);
        }
        public static string UrlEncode(string str)
        {
            StringBuilder sb = new StringBuilder();
            byte[] byStr = System.Text.Encoding.Default.GetBytes(str);
            for (int i = 0; i < byStr.Length; i++)
            {
                sb.Append(@"%" + byStr[i].ToString("x2"));
            }
            return (sb.ToString());
        }
        /// <summary>
        /// 生成时间戳
        /// </summary>
        /// <returns></returns>
        public static string CreateTimeStamp()
        {
            DateTime dt = DateTime.Now;
            //将本地时间转换成格林威治时间
            dt = dt.ToUniversalTime();
            return ((dt.Ticks - 621355968000000000) / 10000).ToString();
        }

        /// <summary>
        /// 单个参数的ASCII码排序
        /// </summary>
        /// <param name="orderStr">要排序的字符数组</param>
        /// <returns>排序好的字符数组</returns>
        public static string[] OrderAscii(string[] orderStr)
        {
            Array.Sort(orderStr, string.CompareOrdinal);
            return orderStr;
        }
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="pToEncrypt">需要加密的字符串</param>
        /// <param name="sKey">密钥</param>
        /// <returns></returns>
        public static string MD5Encrypt(string pToEncrypt, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
        /// <summary>
        /// Returns the Md5 hash of the input string.
        /// </summary>
        /// <param name="input">The input string.</param>
        /// <returns>Md5 hash of the input</returns>
        public static string Md5Hash(string input)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // Convert the input string to a byte array and compute the hash
            byte[] data = md5.ComputeHash(Encoding.Default.GetBytes(input));
            // Create a new Stringbuilder to collect the bytes and create a string
            StringBuilder sBuilder = new StringBuilder();
            // Loop through each byte of the hashed data  
            // and format each one as a lowercase hexadecimal string
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            // Return the hexadecimal string
            return sBuilder.ToString();
        }
    }
}
