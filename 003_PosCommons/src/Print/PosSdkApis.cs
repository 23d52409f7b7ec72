using System;
using System.Runtime.InteropServices;

namespace PosCommons.Print
{
    /// <summary>
    /// 彩色小票打印 SDK(PosSdkApis.dll)
    /// </summary>
    public class PosSdkApis
    {
        [DllImport("PosSdkApis.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int get_command(string printId, byte[] reqBuf, int reqLen, string param, IntPtr resBuf, int resLen);

        [DllImport("PosSdkApis.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void print_to_driver(string driverName, string data);

        [DllImport("PosSdkApis.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr get_error_msg(int errorNo);
    }
}
