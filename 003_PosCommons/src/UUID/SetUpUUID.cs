/*
 * Makes the ids of new documents: a two-letter kind prefix, the local time to the millisecond and
 * a random four-digit tail, so ids made on several scales at the same moment still differ and
 * sort by time. An upload batch gets a GUID.
 */
using System;

namespace PosCommons.UUID
{
    public class SetUpUUID
    {
        private static readonly Random random = new Random();
        private static readonly object lockObj = new object();

        /// <summary>
        /// 配送单号
        /// </summary>
        public static string getAllDeliveryUUID()
        {
            return NewId("PS");
        }

        /// <summary>
        /// 收货指令单号
        /// </summary>
        public static string getReceiveCommandUUID()
        {
            return NewId("SH");
        }

        /// <summary>
        /// 上传批次号
        /// </summary>
        public static string getSyncId()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static string NewId(string prefix)
        {
            lock (lockObj)
            {
                return prefix + DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(0, 10000).ToString("0000");
            }
        }
    }
}
