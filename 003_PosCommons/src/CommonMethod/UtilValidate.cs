/*
 * Null-or-empty checks for strings, arbitrary objects and lists; each isNotEmpty overload is the
 * exact negation of its isEmpty partner.
 */
using System;

namespace PosCommons.CommonMethod
{
    public class UtilValidate
    {
        /// <summary>
        /// 验证给定的字符串是否为空（字符串中有空格亦判有效）
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool isEmpty(String s)
        {
            return string.IsNullOrEmpty(s);
        }
        public static bool isNotEmpty(String s)
        {
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Null counts as empty; any other object is judged by its ToString text, so an object that
        /// prints an empty string also counts as empty.
        /// </summary>
        public static bool isEmpty(Object o)
        {
            return (o != null ? isEmpty(o.ToString()) : true);
        }

        public static bool isNotEmpty(Object o)
        {
            return (o != null ? isNotEmpty(o.ToString()) : false);
        }
        /// <summary>
        /// A null list and a list with no items both count as empty.
        /// </summary>
        public static bool isEmpty<T>(System.Collections.Generic.List<T> l)
        {
            return l == null || l.Count == 0;
        }

        public static bool isNotEmpty<T>(System.Collections.Generic.List<T> l)
        {
            return l != null && l.Count > 0;
        }
    }
}
