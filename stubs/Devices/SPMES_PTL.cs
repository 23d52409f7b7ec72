// Stand-in for the pick-to-light controller interface MES.WMS.Common.SPMES_PTL_API: the static
// SPMES_PTL calls and the item DTO they take. Only the members the code uses.
//
// The controller is kept in memory: DspDigit5ListInit gives each item of the list a key (key n for
// the n-th item) whose five-digit display shows the ordered quantity, ListDspDigit5 lights the key
// of a product, ListDspDigit5OneCell lights that key alone with every other display blank, an empty
// product id turns every light off, Disconnect clears the controller. Each call is written as one
// line to the log file named by the environment variable PTL_LOG_FILE (default ./ptl.log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MES.WMS.Common.SPMES_PTL_API
{
    /// <summary>
    /// One item of the list sent to the controller. The screens fill it by a JSON round trip of
    /// their own PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel, so the properties
    /// carry that model's names; the other properties of the JSON are ignored.
    /// </summary>
    public class DeliveryCommandItemDtlModel
    {
        public string PRODUCT_ID { get; set; }
        public string PRODUCT_NAME { get; set; }
        public decimal? YH_QUANTITY { get; set; }
    }

    public static class SPMES_PTL
    {
        private static readonly object sync = new object();
        private static readonly List<DeliveryCommandItemDtlModel> keys = new List<DeliveryCommandItemDtlModel>();
        private static string controller;   // "ip:port" while connected
        private static int litKey;          // 1-based key lit, 0 = none
        private static bool othersBlank;    // only the lit key shows its number

        public static bool SPMES_PTL_Connect(string ip, int port)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(ip))
                {
                    Log("Connect", "(no ip) -> False");
                    return false;
                }
                controller = ip + ":" + port;
                Log("Connect", controller + " -> True");
                return true;
            }
        }

        public static void SPMES_PTL_Disconnect(string ip)
        {
            lock (sync)
            {
                Log("Disconnect", ip);
                keys.Clear();
                litKey = 0;
                othersBlank = false;
                controller = null;
            }
        }

        /// <summary>Loads the keys of the controller with the given items; the lights go off.</summary>
        public static bool SPMES_PTL_DspDigit5ListInit(List<DeliveryCommandItemDtlModel> items, ref string msg)
        {
            lock (sync)
            {
                if (items == null)
                {
                    msg = "no item list";
                    Log("DspDigit5ListInit", "null -> False");
                    return false;
                }
                keys.Clear();
                keys.AddRange(items);
                litKey = 0;
                othersBlank = false;
                msg = "OK " + keys.Count + " keys";
                Log("DspDigit5ListInit", keys.Count + " items -> True; " + Keys());
                return true;
            }
        }

        /// <summary>Lights the key of the product; the other keys keep showing their numbers.</summary>
        public static void SPMES_PTL_ListDspDigit5(string productId, ref string msg)
        {
            lock (sync)
            {
                msg = Light(productId, false);
                Log("ListDspDigit5", productId + " -> " + msg);
            }
        }

        /// <summary>Lights the key of the product alone; the other displays go blank.</summary>
        public static void SPMES_PTL_ListDspDigit5OneCell(string productId, ref string msg)
        {
            lock (sync)
            {
                msg = Light(productId, true);
                Log("ListDspDigit5OneCell", productId + " -> " + msg);
            }
        }

        private static string Light(string productId, bool alone)
        {
            if (string.IsNullOrEmpty(productId))
            {
                litKey = 0;
                othersBlank = true;
                return "OK all off";
            }
            int index = keys.FindIndex(k => k.PRODUCT_ID == productId);
            if (index < 0)
                return "product " + productId + " has no key";
            litKey = index + 1;
            othersBlank = alone;
            return "OK key " + litKey;
        }

        /// <summary>The state of every key, e.g. "1 P001=5 *2 P002=3*" (lit key between stars).</summary>
        private static string Keys()
        {
            return string.Join(" ", keys.Select((k, i) =>
            {
                bool lit = i + 1 == litKey;
                string digits = lit || !othersBlank ? Digits(k.YH_QUANTITY) : "";
                string key = (i + 1) + " " + k.PRODUCT_ID + "=" + digits;
                return lit ? "*" + key + "*" : key;
            }));
        }

        /// <summary>The quantity as the five-digit display shows it.</summary>
        private static string Digits(decimal? quantity)
        {
            string text = (quantity ?? 0).ToString("0.###", CultureInfo.InvariantCulture);
            return text.Length > 5 ? text.Substring(0, 5) : text;
        }

        private static void Log(string call, string detail)
        {
            string path = Environment.GetEnvironmentVariable("PTL_LOG_FILE");
            if (string.IsNullOrEmpty(path))
                path = "ptl.log";
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + (controller ?? "not connected") + "] "
                + call + " " + detail;
            if (call.StartsWith("ListDspDigit5"))
                line += "; " + Keys();
            File.AppendAllText(path, line + Environment.NewLine);
        }
    }
}
